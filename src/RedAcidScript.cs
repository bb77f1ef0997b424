/*
 * Acid that swallows a bullet or the player on contact. swallow switches to state 0, disables the
 * collider and plays a sound pitched by its size. Update then shrinks it to zero over a quarter
 * second while sliding it to the contact point. A bullet contact asks LevelManagerScript for a
 * refund; a player contact restarts the level with acid as the cause. reset restores the position
 * and scale captured in Start and re-enables the collider.
 */
using UnityEngine;
using Boo.Lang;
using System;

[Serializable]
public class RedAcidScript : MonoBehaviour
{
	/*  swallowing: 0,1 */
	private int state;
	
	private float animTime;
	private Vector3 swallowPos;
	
	private Vector3 scale;
	private Vector3 position;
	
	public RedAcidScript()
	{
		state = 1;
	}
	
	public virtual void  reset()
	{
		state = 1;
		transform.localPosition = position;
		transform.localScale = scale;
		transform.collider.enabled = true;
		animTime = 0f;
	}
	
	public virtual void  Start()
	{
		scale = transform.localScale;
		position = transform.localPosition;
		reset();
	}
	
	public virtual void  Update()
	{
	
		if (LevelManagerScript.gameState != GameState.gsPlaying)
			return;
		
		//0,1 -> swallowing, not swallowing
		if (state == 0)
		{ //shrinking
			if (animTime < 1)
				animTime += Time.deltaTime * 4f;
			else
				animTime = 1;
			
			transform.localScale = Vector3.Lerp(scale, new Vector3(0, 0, 0), animTime);
				
			transform.localPosition = Vector3.Lerp(position, swallowPos, animTime);
		}
	}
	
	public virtual bool  swallow(Vector3 pos)
	{
		// Returns false while already swallowing, so each swallow begins only once until reset.
		if (state == 0)
			return false;
		
		
		state = 0; // swallow
		
		if (transform.parent != null)
			swallowPos = transform.parent.InverseTransformPoint(pos);
		else
			swallowPos = pos;
			
		transform.collider.enabled = false;
		
		
		// Pitch is 3 minus the average scale clamped to [1,2], so bigger acid sounds lower. For
		// example, an average scale of 1.5 gives pitch 1.5.
		audio.pitch = 3f - UnityEngine.Mathf.Clamp( (transform.localScale.x + transform.localScale.y+transform.localScale.z) / 3f, 1, 2);
		
		if (!GameManagerScript.classAudio.mute)
			audio.Play();
		
		return true;
	}
	
	public virtual void  OnCollisionEnter(Collision collision)
	{
		if (collision.collider.tag == "bullet" && state == 1)
		{ //swallowing an object
			swallow(collision.collider.transform.position);
			LevelManagerScript.attemptRefund(collision.collider.gameObject);
		}
		
		else
			if (collision.collider.tag == "Player" && state == 1)
			{
				swallow(collision.collider.transform.position);
				LevelManagerScript.restartAfterFailure(CauseOfDeath.codAcid);
			}
	
	}
	
	public virtual void  Main()
	{
	}
}
