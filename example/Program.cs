/*
 * Builds a fresh scene with a player, a score object and a robot carrying Enemy_static, then
 * advances simulated time in 0.02-second ticks by sending FixedUpdate and Update to every object.
 * Main first lets the robot look for the player and prints any shot it fires, then calls Hurt,
 * running 1.2 seconds between calls, until HP reaches zero, and prints the final body sprite and
 * score. Scene must be called before Run, because it resets the shared static scene list that Run
 * walks.
 */
using System;
using UnityEngine;

// Does the engine's part: builds the scene, runs it and deals the hits.
public static class Program
{
	public static Enemy_static Scene(float playerX, int hp)
	{
		// Clears the static scene list so objects left from an earlier call, as in the tests, are
		// neither found by Find nor ticked by Run.
		GameObject.scene.Clear();
		new GameObject("Score").AddComponent<Score>();
		// The player carries a Collider2D so the stub raycast can hit it, and stands at y 0, level
		// with the robot at the origin.
		new GameObject("Player") { tag = "Player" }.AddComponent<Collider2D>().transform.position = new Vector3(playerX, 0);
		GameObject robot = new GameObject("Robot");
		robot.AddComponent<Animator>();
		robot.AddComponent<Rigidbody2D>().fixedAngle = true;
		robot.AddComponent<Collider2D>();
		robot.AddComponent<AudioSource>();
		Enemy_static enemy = robot.AddComponent<Enemy_static>();
		enemy.facingRight = true;
		enemy.HP = hp;
		enemy.deadEnemy = new Sprite { name = "dead" };
		enemy.hitedEnemy = new Sprite { name = "hit" };
		enemy.damagedEnemy = new Sprite { name = "damaged" };
		enemy.hitColor = Color.red;
		enemy.shootingClip = new AudioClip { name = "shot" };
		enemy.deathClips = new[] { new AudioClip { name = "explosion" } };
		enemy.projectile = new GameObject("Bullet").AddComponent<Rigidbody2D>().gameObject;
		enemy.particleShoot = new GameObject("Sparks").AddComponent<ParticleSystem>().gameObject;
		enemy.hundredPointsUI = new GameObject("100");
		GameObject body = new GameObject("Robot_Body"), gun = new GameObject("Gun"), bar = new GameObject("HealthBar");
		// Parenting the three children to the robot lets robot.transform.Find and
		// GetComponentsInChildren reach them.
		body.transform.parent = gun.transform.parent = bar.transform.parent = robot.transform;
		body.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "robot" };
		gun.transform.position = new Vector3(1, 0);
		enemy.healthBar = bar.AddComponent<SpriteRenderer>();
		// Awake is sent by hand only after every field is set, since AddComponent here does not
		// call it.
		robot.SendMessage("Awake");
		return enemy;
	}

	public static void Run(float seconds)
	{
		// Rounding keeps float division from dropping a step: 1.2 seconds gives 60 ticks and 0.02
		// gives 1.
		for(int i = 0; i < Math.Round(seconds / 0.02f); i++) {
			Time.time += 0.02f;
			// ToArray takes a snapshot, so objects created during a tick join the scene without
			// breaking this loop and first run on the next tick.
			foreach(GameObject g in GameObject.scene.ToArray()) {
				g.SendMessage("FixedUpdate");
				g.SendMessage("Update");
			}
		}
	}

	public static void Main(string[] args)
	{
		Enemy_static enemy = Scene(args.Length > 0 ? float.Parse(args[0]) : 5, args.Length > 1 ? int.Parse(args[1]) : 3);
		Run(1.2f);
		// shoot is sent by hand here because the stub Animator only records trigger names.
		if(enemy.GetComponent<Animator>().triggers.Contains("Shoot")) {
			enemy.gameObject.SendMessage("shoot");
			Transform bullet = GameObject.Find("Bullet(Clone)").transform;
			Console.WriteLine($"Shot: velocity {bullet.GetComponent<Rigidbody2D>().velocity.x}, rotation {bullet.rotation.eulerAngles.z}");
		} else {
			Console.WriteLine("No Player in sight");
		}
		SpriteRenderer body = GameObject.Find("Robot_Body").GetComponent<SpriteRenderer>();
		// The do-while hurts at least once, so a starting HP of 0 or less still gets one Hurt
		// call.
		do {
			enemy.Hurt();
			Console.WriteLine($"Hit: HP {enemy.HP}, bar width {enemy.healthBar.transform.localScale.x:0.##}, body {body.sprite.name}");
			Run(1.2f);
		} while(enemy.HP > 0);
		Console.WriteLine($"Body {body.sprite.name}, score {GameObject.Find("Score").GetComponent<Score>().score}");
	}
}
