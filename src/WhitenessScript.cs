using System;
using UnityEngine;

/// <summary>
/// The level's white flash: animate turns its image fully white, and it fades back to clear over
/// a second.
/// </summary>
[Serializable]
public class WhitenessScript : MonoBehaviour
{
	private float alpha;

	public virtual void Awake()
	{
		LevelManagerScript.whiteness = this;
	}

	public virtual void animate()
	{
		this.alpha = 1;
		this.__set();
	}

	public virtual void Update()
	{
		if (this.alpha > 0)
		{
			this.alpha = Mathf.Clamp01(this.alpha - UnityEngine.Time.deltaTime);
			this.__set();
		}
	}

	public virtual void __set()
	{
		(this.GetComponent("Image") as UnityEngine.UI.Image).color = new Color(1, 1, 1, this.alpha);
	}

	public virtual void Main()
	{
	}
}
