/*
 * A stationary enemy that casts a ray from its gun each physics step and sets the animator's Shoot
 * trigger while an object tagged Player is the first thing hit. Hurt (rate-limited) and Hurt_Laser
 * (not limited) lower HP, derive a 0–100 health value and refresh the optional health bar.
 * FixedUpdate swaps to the damaged sprite at HP 1 and calls Death once HP reaches zero. Death adds
 * 100 to the Score, hides the child sprites, lets the body spin and makes its colliders triggers.
 */
using UnityEngine;

public class Enemy_static : MonoBehaviour
{

	public Sprite deadEnemy;				
	public Sprite damagedEnemy;				
	public Sprite hitedEnemy;
	public Color hitColor;			
	public AudioClip[] deathClips;			
	public GameObject projectile;			
	public GameObject particleShoot;
	public AudioClip shootingClip;
	public GameObject hundredPointsUI;			
	public SpriteRenderer healthBar;		
	
	private Vector3 healthScale;
	private  SpriteRenderer ren;			
	private  Transform frontCheck;			
	private  Transform myGun;			
	
	private bool dead = false;				
	private  Score score;					
	public bool facingRight;
	private Animator anim;
	private Sprite normalSprite;
	/// <summary>
	/// Percentage of startHP that drives the health bar's colour and width.
	/// </summary>
	private float health = 100;

	public  int HP = 2;						
	private int startHP;
	public  float projectileSpeed = 5f;		
	public int startScaleX = 1;
	public float rayLength = 10;
	/// <summary>
	/// Starts at 0, so Hurt is only accepted once Time.time exceeds repeatDamagePeriod.
	/// </summary>
	private float lastHitTime;
	public float repeatDamagePeriod = 1; //Dano de tempo em tempo
	private bool activateRobot;


	void Awake()
	{
		ren = transform.Find("Robot_Body").GetComponent<SpriteRenderer>();

		if(transform.Find("Gun")) {
			myGun = transform.Find("Gun");
		}

		score = GameObject.Find("Score").GetComponent<Score>();
		anim = transform.root.gameObject.GetComponent<Animator>();
		normalSprite = ren.sprite;
		startHP = HP;
		if(healthBar) {
			healthScale = healthBar.transform.localScale;
		}

	}

	void Start()
	{
	}

	void FixedUpdate()
	{
		// With the default HP of 2, one hit reaches this state.
		if(HP == 1 && damagedEnemy != null)
			ren.sprite = damagedEnemy;
		
		// The dead flag makes Death run only once even though HP stays at or below zero.
		if(HP <= 0 && !dead)
			Death();

		// Any other collider hit first along the ray blocks sight of the player.
		RaycastHit2D hit = Physics2D.Raycast(myGun.position, facingRight?Vector2.right:-Vector2.right, rayLength);
		
		if (hit.collider != null && hit.collider.gameObject.tag == "Player")
		{
			shootAnim();
		}
		Debug.DrawRay(new Vector3(myGun.position.x, myGun.position.y), new Vector3(facingRight? rayLength: -rayLength,0,0), Color.green);
	}

	void shootAnim()
	{
		if(!dead)
			anim.SetTrigger("Shoot");
	}
	
	/// <summary>
	/// Facing left, the projectile is rotated 180 degrees about z and given a negative x velocity.
	/// Facing right, it has no rotation and a positive velocity.
	/// </summary>
	void shoot()
	{
		if(!dead)
		{
			anim.SetTrigger("Shoot");
			
			particleShoot.GetComponent<ParticleSystem>().Play();
			GetComponent<AudioSource>().PlayOneShot(shootingClip);
			
			if(facingRight)
			{
				
				GameObject myClone = Instantiate(projectile, myGun.position, Quaternion.identity) as GameObject;
				if(myClone) {
					myClone.GetComponent<Rigidbody2D>().velocity = new Vector2(projectileSpeed,0);
				}
			}
			else
			{
				GameObject myClone = Instantiate(projectile, myGun.position, Quaternion.Euler(new Vector3(0,0,180))) as GameObject;
				
				if(myClone) {
					myClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-projectileSpeed,0);
				}
				
			}
		}
	}

	void fireRocket() 
	{
		if(!dead)
		{
			particleShoot.GetComponent<ParticleSystem>().Play();
			GetComponent<AudioSource>().PlayOneShot(shootingClip);
			
			if(facingRight)
			{
				
				GameObject myClone = Instantiate(projectile, myGun.position, Quaternion.identity) as GameObject;
				if(myClone) {
					myClone.GetComponent<Rigidbody2D>().velocity = new Vector2(projectileSpeed,0);
				}
			}
			else
			{
				GameObject myClone = Instantiate(projectile, myGun.position, Quaternion.Euler(new Vector3(0,0,180))) as GameObject;
				
				if(myClone) {
					myClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-projectileSpeed,0);
				}
				
			}
		}

	}

	
	public void UpdateHealthBar() {
		if(!healthBar) return;
		// The factor is 1 - health/100, so 100 gives green, 50 an even mix and 0 red.
		healthBar.material.color = Color.Lerp (Color.green, Color.red,  1-health * 0.01f);
		// Width shrinks from the scale saved in Awake, e.g. half width at health 50.
		healthBar.transform.localScale = new Vector3( healthScale.x * health * 0.01f ,1,1);
	}
	
	public void Hurt()
	{
		if(Time.time > (lastHitTime + repeatDamagePeriod) ) {
			HP -- ;

			// Integer maths on HP, so HP 1 of 3 gives health 33.
			health = (100 * HP) / startHP;
			lastHitTime = Time.time;
			// The flash shows only while HP stays above 1. At HP 1, FixedUpdate's damaged sprite
			// takes over instead.
			if(HP > 1){
				ren.color = hitColor;
				ren.sprite = hitedEnemy;
				vp_Timer.In(.5f, ResetSprite);
			}
			UpdateHealthBar();		
		}
	}

	public void Hurt_Laser()
	{

		HP --;
		
		health = (100 * HP) / startHP;
		// Setting lastHitTime here makes a following Hurt wait out repeatDamagePeriod.
		lastHitTime = Time.time;
		if(HP > 1){
			ren.color = hitColor;
			ren.sprite = hitedEnemy;
			vp_Timer.In(.5f, ResetSprite);
		}
		UpdateHealthBar();		
	
	}

	void ResetSprite() {

		ren.color = Color.white;
		ren.sprite = normalSprite;
	}
	
	void Death()
	{
		anim.SetTrigger("Die");
		
		SpriteRenderer[] otherRenderers = GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer s in otherRenderers)
			s.enabled = false;
		// GetComponentsInChildren also returned ren, so it is re-enabled to show the dead sprite.
		ren.enabled = true;
		
		ren.sprite = deadEnemy;
		
		score.score += 100;
		dead = true;
		
		GetComponent<Rigidbody2D>().fixedAngle = false;
		// The integer Range excludes 100, so the torque lies between -100 and 99.
		GetComponent<Rigidbody2D>().AddTorque(Random.Range(-100,100));
		
		Collider2D[] cols = GetComponents<Collider2D>();
		foreach(Collider2D c in cols)
			c.isTrigger = true;
		
		if(deathClips.Length > 0)
		{
			int i = Random.Range(0,deathClips.Length);
			AudioSource.PlayClipAtPoint(deathClips[i], transform.position);
		}
		
		Vector3 lifeup = this.transform.position;
		// The points popup appears 1.5 units above the enemy.
		lifeup.y += 1.5f;
		if(hundredPointsUI) {
			Instantiate(hundredPointsUI, lifeup, Quaternion.identity);	
		}
		
	}


}
