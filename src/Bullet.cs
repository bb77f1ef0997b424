using System;
using UnityEngine;

[Serializable]
public class Bullet : MonoBehaviour
{
	public bool homing;

	public float speed;

	/// <summary>
	/// The bullet's aiming part, on the same object.
	/// </summary>
	public AimableScript aimable
	{
		get { return this.GetComponent("AimableScript") as AimableScript; }
	}

	public virtual void Main()
	{
	}
}
