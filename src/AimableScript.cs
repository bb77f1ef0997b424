using System;
using UnityEngine;

/// <summary>
/// The aiming part of a bullet: while the bullet is homing, it steers toward the player's head.
/// </summary>
[Serializable]
public class AimableScript : MonoBehaviour
{
	private Transform target;

	public virtual void reset()
	{
		this.target = OneShotScript.playerHead;
	}

	public virtual void Update()
	{
		Bullet bullet = this.GetComponent("Bullet") as Bullet;
		if (!bullet.homing || this.target == null || LevelManagerScript.gameState != GameState.gsPlaying)
		{
			return;
		}
		this.rigidbody.velocity = (this.target.position - this.transform.position).normalized * bullet.speed;
	}

	public virtual void Main()
	{
	}
}
