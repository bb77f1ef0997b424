using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Host
{
	/// <summary>
	/// Set by Level, so each test reaches the standard scene objects through them.
	/// </summary>
	private GameObject gun, flash, player, head, cam;

	private static GameObject At(float x, float y, float z, params Type[] types)
	{
		GameObject go = Make("o", types);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	private static T Get<T>(GameObject go) where T : Component
	{
		return go.GetComponent<T>();
	}

	/// <summary>
	/// A level as its scene holds it: the manager with its bullet, the gun, the white flash, the
	/// player with its head, the camera and the given objects; Awake to all, Start to the objects,
	/// then to the manager.
	/// </summary>
	private void Level(params GameObject[] objects)
	{
		StartGame();
		// Kept far below the scene at y -50. Its clones are named "Bullet(Clone)", which is how
		// Bullets finds them.
		GameObject bullet = At(0, -50, 0, typeof(Bullet), typeof(AimableScript), typeof(Rigidbody), typeof(Renderer), typeof(Collider));
		bullet.name = "Bullet";
		bullet.tag = "bullet";
		GameObject manager = Make("Level", typeof(LevelManagerScript));
		Get<LevelManagerScript>(manager).bulletPrefab = bullet;
		gun = Make("Gun", typeof(GunScript), typeof(ParticleEmitter), typeof(AudioSource));
		flash = Make("White", typeof(WhitenessScript), typeof(Image));
		player = At(0, 0, 10, typeof(Collider));
		player.tag = "Player";
		head = Make("Head", typeof(Collider));
		head.transform.parent = player.transform;
		head.transform.localPosition = Vector3.up;
		cam = Make("Camera", typeof(Camera));
		cam.tag = "MainCamera";
		// Every object gets Awake before any Start, and the manager starts last, after the given
		// objects.
		foreach (GameObject go in new[] { manager, gun, flash, player, head, cam }.Concat(objects))
			go.SendMessage("Awake", SendMessageOptions.DontRequireReceiver);
		foreach (GameObject go in objects)
			go.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
		manager.SendMessage("Start");
	}

	private static GameObject[] Bullets()
	{
		return GameObject.live.Where(g => g.name == "Bullet(Clone)").ToArray();
	}

	[Fact]
	public void PlacerCoversTheGroundOnlyUnlessDropIsOff()
	{
		GameObject grass = Make("Grass");
		GameObject ground = At(3, 0, 0, typeof(Collider));
		// The ground spans x 1 to 5 and z -10 to 10, top at y 0.5.
		ground.layer = 11;
		ground.transform.localScale = new Vector3(4, 1, 20);
		GameObject onGround = At(0, 5, 0, typeof(ObjectPlacerScript)), noDrop = At(20, 5, 0, typeof(ObjectPlacerScript));
		foreach (GameObject go in new[] { onGround, noDrop })
		{
			ObjectPlacerScript placer = Get<ObjectPlacerScript>(go);
			placer.@object = grass;
			placer.spacing = 2.5f;
			placer.groundClearance = 0.2f;
			placer.drop = go == onGround;
			go.transform.localScale = new Vector3(10, 1, 10);
		}

		Level(onGround, noDrop);

		Vector3[] placed = ObjectPlacerScript.GrassManager.transform.Cast<Transform>().Select(t => t.position).ToArray();
		// Each placer makes a 3 by 3 grid. The dropping placer keeps only its x 2.5 column, which
		// lies over the ground, at y 0.5 + 0.2 = 0.7. The other keeps all 9 points at y 5 + 0.2 =
		// 5.2, x 17.5 to 22.5: 3 + 9 = 12.
		Assert.Equal(12, placed.Length);
		Assert.Equal(new[] { -2.5f, 0, 2.5f }, placed.Where(p => p.y < 1).Select(p => p.z));
		Assert.All(placed.Where(p => p.y < 1), p => Assert.Equal(new Vector3(2.5f, 0.7f, p.z), p));
		Assert.Equal(9, placed.Count(p => p.y == 5.2f && p.x > 17));
		// Both placers switch themselves off once placed.
		Assert.False(onGround.activeSelf || noDrop.activeSelf);
	}

	[Fact]
	public void TurretFiresOneHomingBulletOnceThePlayerIsInSight()
	{
		GameObject turret = At(0, 1, 0, typeof(OneShotScript), typeof(Renderer)), waiting = At(3, 1, 0, typeof(OneShotScript), typeof(Renderer));
		GameObject wall = At(0, 1, 5, typeof(Collider));
		wall.transform.localScale = new Vector3(10, 3, 1);
		OneShotScript shot = Get<OneShotScript>(turret);
		shot.timeout = 0.5f;
		shot.speedMultiplier = 2;
		Get<OneShotScript>(waiting).triggeredOnly = true;
		Level(turret, waiting, wall);
		Assert.False(turret.GetComponent<Renderer>().enabled);

		// The wall hides the player for the first second. Once it is gone, nothing fires at 0.3 s;
		// the turret fires at 0.6 s, past its 0.5 s timeout.
		Frame(1, turret, waiting);
		wall.SetActive(false);
		Frame(0.3f, turret, waiting);
		Assert.Empty(Bullets());
		Frame(0.3f, turret, waiting);
		Bullet bullet = Get<Bullet>(Assert.Single(Bullets()));
		Assert.True(bullet.homing);
		// 60 is twice the speed, per speedMultiplier 2. The bullet flies along +z toward the head
		// at (0, 1, 10).
		Assert.Equal(60, bullet.speed);
		Assert.Equal(new Vector3(0, 0, 60), bullet.rigidbody.velocity);
		Assert.Equal(turret.transform.position, bullet.transform.position);

		// A triggeredOnly turret waits for trigger() and then fires on the next frame.
		Get<OneShotScript>(waiting).trigger();
		Frame(0.1f, turret, waiting);
		Assert.Equal(2, Bullets().Length);

		// The head moves aside: the bullet turns toward it, and the turret does not fire again.
		player.transform.position = new Vector3(6, 0, 0);
		// The head is now at (6, 1, 0), level with the bullet, so the velocity turns to +x at the
		// same speed of 60.
		Frame(0.1f, bullet.gameObject, turret, waiting);
		Assert.Equal(new Vector3(60, 0, 0), bullet.rigidbody.velocity);
		Assert.Equal(2, Bullets().Length);
	}

	[Fact]
	public void PortalsSendBulletsAndThePlayerAcross()
	{
		GameObject a = At(0, 0, 20, typeof(PortalScript), typeof(AudioSource), typeof(ParticleEmitter), typeof(Collider)), b = At(0, 0, 30, typeof(PortalScript), typeof(AudioSource), typeof(ParticleEmitter), typeof(Collider));
		PortalScript pa = Get<PortalScript>(a), pb = Get<PortalScript>(b);
		AudioClip chew = new AudioClip(), tp = new AudioClip();
		foreach (PortalScript p in new[] { pa, pb })
		{
			p.linkPortal = p == pa ? pb : pa;
			p.chewSounds = new[] { chew };
			p.playerTPSound = tp;
			p.transform.localScale = new Vector3(2, 2, 2);
		}
		Level(a, b);
		Collider bullet = LevelManagerScript.spawnBullet(Vector3.zero, Quaternion.identity).collider;

		// Entering a puts the bullet at b, plays the chew sound once and bursts a's particles
		// once.
		a.SendMessage("OnTriggerEnter", bullet);
		Assert.Equal(b.transform.position, bullet.transform.position);
		Assert.Equal(new[] { chew }, a.transform.audio.played);
		Assert.Equal(1, a.transform.particleEmitter.bursts);

		// Just arrived: the linked portal does not send it back until it has stayed inside.
		b.SendMessage("OnTriggerEnter", bullet);
		Assert.Equal(0, b.transform.particleEmitter.bursts);
		b.SendMessage("OnTriggerStay", bullet);
		Assert.Null(pb.heated);

		// Muted: the player's teleport still sets the clip, but nothing more is recorded as
		// played.
		GameManagerScript.classAudio.mute = true;
		a.SendMessage("OnTriggerEnter", player.transform.collider);
		Assert.Equal(b.transform.position, player.transform.position);
		Assert.Equal(tp, a.transform.audio.clip);
		Assert.Single(a.transform.audio.played);
		// After the player crosses, both portals shrink from 2 to 0.96 within 0.25 s. A shrunk b
		// no longer sends the bullet, until the restart restores the scale of 2.
		Frame(0.25f, a, b);
		Assert.Equal(0.96f, a.transform.localScale.x, 3);
		Assert.Equal(0.96f, b.transform.localScale.x, 3);
		b.SendMessage("OnTriggerEnter", bullet);
		Assert.Equal(b.transform.position, bullet.transform.position);
		Assert.Equal(0, b.transform.particleEmitter.bursts);
		LevelManagerScript.restartAfterFailure(CauseOfDeath.codAcid);
		Assert.Equal(2, a.transform.localScale.x);
		b.SendMessage("OnTriggerEnter", bullet);
		Assert.Equal(a.transform.position, bullet.transform.position);
	}

	[Fact]
	public void AcidSwallowsABulletOnceAndThePlayerRestartsTheLevel()
	{
		GameObject acid = At(0, 0, -20, typeof(RedAcidScript), typeof(Collider), typeof(AudioSource)), pool = At(20, 0, 0, typeof(RedAcidScript), typeof(Collider), typeof(AudioSource));
		acid.transform.localScale = new Vector3(2, 2, 2);
		Level(acid, pool);
		Bullet bullet = LevelManagerScript.spawnBullet(new Vector3(2, 0, -20), Quaternion.identity);
		Bullet second = LevelManagerScript.spawnBullet(new Vector3(2, 0, -20), Quaternion.identity);

		// The first bullet is destroyed. The acid then turns its collider off, so the second
		// bullet survives.
		acid.SendMessage("OnCollisionEnter", new Collision { collider = bullet.collider });
		acid.SendMessage("OnCollisionEnter", new Collision { collider = second.collider });
		Assert.True(bullet == null);
		Assert.False(second == null);
		Assert.False(acid.transform.collider.enabled);
		Assert.Single(acid.transform.audio.played);
		// In 0.125 s the scale falls from 2 to 1, and x moves from 0 to 1.
		Frame(0.125f, acid);
		Assert.Equal(new Vector3(1, 1, 1), acid.transform.localScale);
		Assert.Equal(new Vector3(1, 0, -20), acid.transform.position);

		// The player touching any acid restarts the level, which returns the state to gsPlaying
		// and restores the first acid's scale, position and collider.
		LevelManagerScript.gameState = (GameState)1;
		pool.SendMessage("OnCollisionEnter", new Collision { collider = player.transform.collider });
		Assert.Equal(GameState.gsPlaying, LevelManagerScript.gameState);
		Assert.Equal(new Vector3(2, 2, 2), acid.transform.localScale);
		Assert.Equal(new Vector3(0, 0, -20), acid.transform.position);
		Assert.True(acid.transform.collider.enabled && pool.transform.collider.enabled);
	}

	[Fact]
	public void RitualGazeRevealsTheSecret()
	{
		Vector3 direction = new Vector3(0.3f, 0.2f, 0.9f).normalized;
		GameObject ritual = Make("Ritual", typeof(RitualScript), typeof(AudioSource), typeof(Collider)), hidden = Make("Hidden");
		Get<RitualScript>(ritual).revalables = new[] { hidden };
		Level(ritual);
		Assert.False(hidden.activeSelf);

		ritual.SendMessage("OnTriggerEnter", player.transform.collider);
		cam.transform.rotation = Quaternion.LookRotation(direction);
		Frame(2, ritual);
		// Only frames inside the trigger and gazing along this direction count down. Each such
		// frame bursts the gun once: 1 + 14 = 15.
		Assert.Equal(27.9f, (float)GetField(Get<RitualScript>(ritual), "timeLeft"), 3);
		Assert.Equal(1, gun.transform.particleEmitter.bursts);
		cam.transform.rotation = Quaternion.LookRotation(Vector3.right);
		Frame(2, ritual);
		cam.transform.rotation = Quaternion.LookRotation(direction);
		ritual.SendMessage("OnTriggerExit", player.transform.collider);
		Frame(2, ritual);
		Assert.Equal(27.9f, (float)GetField(Get<RitualScript>(ritual), "timeLeft"), 3);

		ritual.SendMessage("OnTriggerEnter", player.transform.collider);
		for (int i = 0; i < 14; i++)
		{
			Assert.False(hidden.activeSelf);
			Frame(2, ritual);
		}
		Assert.Equal(15, gun.transform.particleEmitter.bursts);
		Assert.True(hidden.activeSelf);
		Assert.Single(ritual.transform.audio.played);
		Assert.Equal(1, Get<Image>(flash).color.a);
		// The flash fades from alpha 1 to 0.5 in 0.5 s. The music settles at 0.65 × 2.5 / 3 ≈
		// 0.542.
		Frame(0.5f, flash, GameManagerScript.gameMusic.gameObject);
		Assert.Equal(0.5f, Get<Image>(flash).color.a, 3);
		Assert.Equal(0.65f * 2.5f / 3, GameManagerScript.gameMusic.audio.volume, 3);
		Assert.True(GameManagerScript.getSecretUnlocked("RITUAL"));
		// Unlocking the secret writes the save file.
		Assert.True(File.Exists(SavePath()));
	}
}
