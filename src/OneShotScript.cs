/*
 * Hidden emitter that fires a single homing bullet at the player. Once armed, either at reset or
 * later through trigger() when triggeredOnly is set, each frame in the playing state casts a ray
 * toward the player's head. While that ray first hits something whose root is tagged Player, a
 * timer accumulates. Past timeout, it spawns a bullet through LevelManagerScript, tints it, makes
 * it homing, scales it and launches it along this object's forward. The static playerHead is
 * looked up by name once and shared by all instances.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;


[Serializable]
public class OneShotScript : MonoBehaviour {

	public float speedMultiplier; //1
	public float bulletScale; //1

	public bool triggeredOnly;
	
	private bool triggered;
	private bool fired;

	public float timeout;
	float timer;
	
	[NonSerialized]
	public static Transform playerHead;
	
	public OneShotScript()
	{
		speedMultiplier = 1f;
		bulletScale = 1f;
	}
	
	public virtual void reset()
	{
		timer = 0f;
		// Without triggeredOnly the emitter is armed as soon as it resets.
		triggered = (triggeredOnly == false);
		fired = false;
	}

	public virtual void Start()
	{
		transform.renderer.enabled = false;
		
		if ((playerHead == null))
			playerHead = GameObject.Find("Head").transform;
			
		reset();
	}
	
	public virtual void Update()
	{
		if (LevelManagerScript.gameState != GameState.gsPlaying)
			return;
		
		
		if ((triggered && (fired == false)))
		{
			RaycastHit rayHit = new RaycastHit();
			Vector3 dir = (playerHead.position - transform.position);
			// Inverting the mask lets the ray hit every layer except 9 and 10.
			int ignore = (((1 << 9) | (1 << 10)));
			if ((Physics.Raycast(transform.position, dir, out rayHit, float.PositiveInfinity, ~ignore) && ((rayHit.collider.transform.root).tag == "Player")))
			{
				// The timer is not cleared when sight is lost, so visible time adds up across
				// interruptions until it passes timeout.
				timer += Time.deltaTime;
				if (timer > timeout) {
					fired = true;
					Bullet bullet = null;
					
					Vector3 heading = transform.forward;
					// Base speed 30 scaled by speedMultiplier, the same as the bullet's speed.
					heading = ((heading.normalized * 30f) * speedMultiplier);
					
					bullet = LevelManagerScript.spawnBullet(transform.position, transform.rotation);
					bullet.renderer.material.color = new Color(0.53f, 0f, 0.54f, 1f);
					bullet.homing = true;
					bullet.aimable.reset();
					
					bullet.transform.localScale = (bullet.transform.localScale * bulletScale);
					bullet.speed = ((30 * speedMultiplier));
					
					
					// Velocity and facing both use the same heading, so the bullet points where it
					// travels.
					bullet.rigidbody.velocity = heading;
					bullet.transform.LookAt((bullet.transform.position + heading));
				}				
				
				
			}
					
		}
	}

	public virtual void trigger(){
		// Has no effect once the shot is fired; only reset() clears fired.
		if (fired == false)
			triggered = true;
	
	}

	public virtual void Main()
	{
	}
}
