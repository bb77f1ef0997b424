/*
 * Teleports bullets and the player to linkPortal when they enter this trigger. The linked portal
 * is marked with the arriving collider in heated, so it does not send it straight back. The mark
 * clears once that collider stays in the trigger. A player teleport bakes both portals, and Update
 * then shrinks them to nothing. Until reset, a baked portal ignores new entries. Each portal
 * always turns to face the main camera.
 */
using UnityEngine;
using Boo.Lang;
using System;

/*

script configuration:
	-collide with bullet/player: TP + bake/linkportal's bake + audio
	-scale to 0, scale to 1
*/

[Serializable]
public class PortalScript : MonoBehaviour
{
	public PortalScript linkPortal;
	public AudioClip[] chewSounds;
	public AudioClip playerTPSound;
	public Collider heated;
	
	/// <summary>
	/// -1 means idle. Any value of 0 or more means baked, which blocks OnTriggerEnter.
	/// </summary>
	private float timer;
	private Vector3 localScale;
	
	public PortalScript()
	{
		timer = -1f;
	}
	
	public virtual void  Start()
	{
		localScale = transform.localScale;
	}
	
	public virtual void  reset()
	{
		transform.localScale = localScale;
		
		timer = -1f;
	}
	
	public virtual void  bake()
	{
		timer = 0.01f;
	}
	
	
	public virtual void  OnTriggerStay(Collider collider)
	{
		if ((heated == collider))
			heated = null;
	}
	
	public virtual void  OnTriggerEnter(Collider collider)
	{
		if (timer >= 0 || heated == collider )
			return;
		
		if (collider.tag == "bullet" || collider.tag == "Player")
		{
			
			
			linkPortal.heated = collider;
			
			collider.transform.position = linkPortal.transform.position;
			
			if (collider.tag != "Player")
			{
				// The integer Random.Range excludes its upper bound, so this picks any valid
				// index.
				audio.clip = chewSounds[(int)UnityEngine.Mathf.Floor(UnityEngine.Random.Range(0, chewSounds.Length))];
			}
			
			else
			{
				audio.clip = playerTPSound;
				
				
				bake();
				
				linkPortal.bake();
			}
			
			if (!GameManagerScript.classAudio.mute)
				audio.Play();
			
			particleEmitter.Emit();
			
		}
	}
	
	public virtual void  Update()
	{
		
		transform.LookAt(Camera.main.transform.position);
		
		
		// An idle portal, with timer -1, keeps its scale.
		if (timer <= 0)
			return;
		timer += Time.deltaTime;
		
		// Scale is 1 - 2·timer, clamped to [0,1]. For example, timer 0.26 gives 48% of the
		// original scale, and the portal vanishes at 0.5 s.
		transform.localScale = (localScale * UnityEngine.Mathf.Clamp01(1f - (timer * 2f)));
	}
	
	public virtual void  Main()
	{
	}
}
