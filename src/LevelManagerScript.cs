using System;
using UnityEngine;

/// <summary>
/// One in each level's scene: spawns the level's bullets and starts the level over in place. Its
/// Start runs after the Start of the level's other scripts, which record their first state there.
/// </summary>
[Serializable]
public class LevelManagerScript : MonoBehaviour
{
	[NonSerialized]
	public static GameState gameState;

	[NonSerialized]
	public static GunScript gun;

	[NonSerialized]
	public static WhitenessScript whiteness;

	[NonSerialized]
	private static LevelManagerScript levelManager;

	public GameObject bulletPrefab;

	public virtual void Awake()
	{
		LevelManagerScript.levelManager = this;
	}

	public virtual void Start()
	{
		LevelManagerScript.resetLevel();
	}

	public static Bullet spawnBullet(Vector3 position, Quaternion rotation)
	{
		GameObject bullet = (GameObject)UnityEngine.Object.Instantiate(LevelManagerScript.levelManager.bulletPrefab, position, rotation);
		return bullet.GetComponent("Bullet") as Bullet;
	}

	/// <summary>
	/// The acid has swallowed this bullet: it leaves play.
	/// </summary>
	public static void attemptRefund(GameObject bullet)
	{
		UnityEngine.Object.Destroy(bullet);
	}

	public static void restartAfterFailure(CauseOfDeath cause)
	{
		GameManagerScript.incrementTotalAttempts();
		UnityEngine.Debug.Log("Restarting after failure : " + cause);
		LevelManagerScript.resetLevel();
	}

	/// <summary>
	/// Every live object's reset runs, then the level is played again.
	/// </summary>
	private static void resetLevel()
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			go.SendMessage("reset", SendMessageOptions.DontRequireReceiver);
		}
		LevelManagerScript.gameState = GameState.gsPlaying;
	}

	public virtual void Main()
	{
	}
}
