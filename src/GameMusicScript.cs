/*
 * Plays one music track per world and fades its volume. The output volume is gain × level ×
 * slider, clamped to 0..1. Update moves level between panVolume targets, and the slider is a user
 * setting saved in PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMusicScript : MonoBehaviour
{
	public UnityEngine.AudioClip[] musicFiles ;

	private int number  = -1;

	private float gain  = 0.65f;

	private float musicslider  = 1;

	private float level  = 1;

	private float volumeLevelTo ;

	private float volumeLevelFrom ;

	private float timer ;

	private float panLength ;

	public virtual float getSlider()
	{
		return this.musicslider;
	}

	public virtual void Start()
	{
		this.number = -1;
		this.level = (this.volumeLevelTo = (this.volumeLevelFrom = 1));
		this.musicslider = UnityEngine.PlayerPrefs.GetFloat("musicslider", 1);
		this.audio.mute = false;
		this.__set();
	}

	public virtual void __set()
	{
		// For example 0.65 × 1 × 0.5 gives a volume of 0.325.
		this.audio.volume = Mathf.Clamp01(this.gain * this.level * this.musicslider);
	}

	public virtual void Update()
	{
		if (this.timer > 0)
		{
			this.timer -= UnityEngine.Time.deltaTime;
			// As timer falls from panLength to 0 the ratio goes from 1 to 0, moving level from
			// From to To; fading from 1 to 0 over 2 s gives 0.75 after 0.5 s.
			this.level = Mathf.Lerp(this.volumeLevelTo, this.volumeLevelFrom, this.timer / this.panLength);
			// The last step can overshoot below zero, so level snaps to the exact target.
			if (this.timer < 0)
			{
				this.level = this.volumeLevelTo;
			}
			this.__set();
		}
	}

	/// <summary>
	/// A zero or negative length skips the fade and sets the target level at once; panLength is
	/// forced to 1 only to avoid dividing by zero.
	/// </summary>
	public virtual void panVolume(float l, float t)
	{
		this.volumeLevelFrom = this.level;
		this.volumeLevelTo = Mathf.Clamp01(l);
		this.panLength = t;
		if (this.panLength <= 0)
		{
			this.panLength = 1;
			this.level = this.volumeLevelTo;
			this.__set();
		}
		// timer gets t rather than panLength, so a zero or negative length leaves Update idle.
		this.timer = t;
	}

	public virtual void setVolume(float l)
	{
		this.level = Mathf.Clamp01(l);
		// A negative timer stops any running fade.
		this.timer = -1;
		this.volumeLevelFrom = this.level;
		this.volumeLevelTo = this.level;
		this.__set();
	}

	/// <summary>
	/// "menu" picks track 0 and each world picks its index plus 1, city 1 through mountains 5;
	/// unknown names get track 1, the same as city. The current track keeps playing if the same
	/// track is requested, the index is out of range, or the slot is empty.
	/// </summary>
	public virtual void attemptChangeTrack(string world)
	{
		int track = 0;
		if (world == "menu")
		{
			track = 0;
		}
		else
		{
			track = GameManagerScript.getWorldIndexFromWorld(world) + 1;
		}
		if (this.number == track || track < 0 || track >= this.musicFiles.Length)
		{
			return;
		}
		if (this.musicFiles[track] != null)
		{
			this.number = track;
			this.audio.clip = this.musicFiles[this.number];
			this.audio.Play();
		}
	}

	public virtual void toggleMute()
	{
	}

	/// <summary>
	/// The value is clamped, applied right away and saved.
	/// </summary>
	public virtual void setSlider(float amount)
	{
		this.musicslider = Mathf.Clamp01(amount);
		this.__set();
		UnityEngine.PlayerPrefs.SetFloat("musicslider", this.musicslider);
	}

	public virtual void Main()
	{
	}
}
