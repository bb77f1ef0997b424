using System;
using UnityEngine;

/// <summary>
/// The level's gun, held by the level manager.
/// </summary>
[Serializable]
public class GunScript : MonoBehaviour
{
	public virtual void Awake()
	{
		LevelManagerScript.gun = this;
	}

	/// <summary>
	/// A burst of particles, and the gun's sound unless effects are muted.
	/// </summary>
	public virtual void purge()
	{
		this.particleEmitter.Emit();
		if (!GameManagerScript.classAudio.mute)
		{
			this.audio.Play();
		}
	}

	public virtual void Main()
	{
	}
}
