/*
 * Secret ritual countdown. While the player is inside this trigger and the camera looks within
 * 0.37 rad of a fixed direction, timeLeft counts down, and every 2-second boundary it crosses
 * purges the gun. When it drops below zero, the music fades, a sound plays, the revealables switch
 * on, whiteness animates and the "RITUAL" secret is recorded. After that, timeLeft ≤ 0 stops all
 * further updates. timeLeft starts at 0, so nothing runs until reset is called.
 */
using UnityEngine;
using Boo.Lang;
using System;

[Serializable]
public class RitualScript : MonoBehaviour
{
    float timeLeft;
    float lastTime;
    bool inside;
    Vector3 direction;
    public GameObject[] revalables;

    public RitualScript(){  }
	
	public virtual void  Start()
	{
		direction = new Vector3(0.3f, 0.2f, 0.9f).normalized;
	}
	
	public virtual void  reset()
	{
		timeLeft = 29.9f;
		inside = false;
		foreach (GameObject revealable in revalables)
		{
			revealable.SetActive(false);
		}
	}
	
	
	public virtual void  Update()
	{
		// Both vectors are unit length, so Acos of their dot product is the angle between them;
		// 0.37 rad is about 21°.
		if (!inside || timeLeft <= 0 || Mathf.Acos(Vector3.Dot(Camera.main.transform.forward, direction)) >= 0.37f)
			return;
		
		// For example, timeLeft 28.01 floors to 14. After 0.02 s it is 27.99, which floors to 13,
		// so purge runs.
		lastTime = Mathf.Floor(timeLeft / 2f);
		timeLeft -= Time.deltaTime;
		if ((lastTime != Mathf.Floor(timeLeft / 2f)))
			LevelManagerScript.gun.purge();
		
		// Only the frame that takes the countdown below zero reaches the reveal.
		if ((timeLeft >= 0))
			return;
		
		GameManagerScript.gameMusic.panVolume(0f, 3f);
		
		if ((!GameManagerScript.classAudio.mute))
			audio.Play();
		
		foreach (GameObject revealable in revalables)
		{
			revealable.SetActive(true);
		}
		LevelManagerScript.whiteness.animate();
		GameManagerScript.updateSecretsUnlocked("RITUAL");
	}
	
	public virtual void  OnTriggerEnter(Collider collider)
	{
		if ((collider.tag == "Player"))
			inside = true;
	}
	
	public virtual void  OnTriggerExit(Collider collider)
	{
		if((collider.tag == "Player"))
		    inside = false;
	}

    public virtual void Main() { }

}
