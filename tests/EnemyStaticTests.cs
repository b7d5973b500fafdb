/*
 * Uses Program.Scene and Program.Run to check that the robot triggers Shoot only for a player it
 * can see, fires along its facing and fires no more bullets after Hurt_Laser, counts only one hurt
 * per period while showing the hit sprite, and scores 100 on death. Each test builds its own
 * scene, because Scene clears the shared list.
 */
using UnityEngine;
using Xunit;

// One class, since the scene and Time are static.
public class EnemyStaticTests
{
	[Theory]
	[InlineData(5, true)]
	[InlineData(-5, false)]
	[InlineData(12, false)]
	public void SpotsPlayerAheadWithinRayLength(float playerX, bool seen)
	{
		Enemy_static enemy = Program.Scene(playerX, 3);
		Program.Run(0.02f);
		Assert.Equal(seen, enemy.GetComponent<Animator>().triggers.Contains("Shoot"));
	}

	[Fact]
	public void FiresAlongFacingUntilDead()
	{
		Enemy_static enemy = Program.Scene(5, 1);
		enemy.facingRight = false;
		enemy.gameObject.SendMessage("fireRocket");
		Transform bullet = GameObject.Find("Bullet(Clone)").transform;
		Assert.Equal(-5, bullet.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Equal(180, bullet.rotation.eulerAngles.z);

		enemy.Hurt_Laser();
		Program.Run(0.02f);
		enemy.gameObject.SendMessage("shoot");
		Assert.Single(GameObject.scene, g => g.name == "Bullet(Clone)");
	}

	[Fact]
	public void HurtCountsOncePerPeriodAndFlashes()
	{
		Enemy_static enemy = Program.Scene(5, 3);
		SpriteRenderer body = GameObject.Find("Robot_Body").GetComponent<SpriteRenderer>();
		Program.Run(1.2f);
		enemy.Hurt();
		enemy.Hurt();
		// The second Hurt comes within the same period, so the bar must show only one hit.
		Assert.Equal(0.66f, enemy.healthBar.transform.localScale.x, 0.001f);
		// The hit sprite must still be shown after 0.48 s, and the body sprite must be restored by
		// 0.52 s.
		Program.Run(0.48f);
		Assert.Equal("hit", body.sprite.name);
		Program.Run(0.04f);
		Assert.Equal("robot", body.sprite.name);

		// Even with the health bar removed, Hurt_Laser must still lower HP, from 2 after the
		// counted hit to 1.
		enemy.healthBar = null;
		enemy.Hurt_Laser();
		Assert.Equal(1, enemy.HP);
	}

	[Fact]
	public void DiesOnceForHundredPoints()
	{
		// Starting at HP 0, the robot must die within the first ticks, add 100 only once and turn
		// its collider into a trigger.
		Enemy_static enemy = Program.Scene(5, 0);
		Program.Run(0.1f);
		Assert.Equal(100, GameObject.Find("Score").GetComponent<Score>().score);
		Assert.True(enemy.GetComponent<Collider2D>().isTrigger);
	}
}
