/*
 * Controls the aiming turret and decides when the round ends. FixedUpdate turns aimBody while move
 * is 1 or -1, which Up and Down set and Zero clears. It also watches the static shoots count,
 * which bullets keep at 1 while in flight and lower when they end. Once the player has fired and
 * no bullet remains, cloack counts down from shootedTime and then the Final panel opens. The
 * static death flag, set when a bullet hits the player, hides the player, zeroes the score and
 * opens Final at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour 
{
	public Text bulletsText;
	public int bullets = 1;
	public Text timerText;
	public GameObject Final;
	private float cloack;
	public static int shoots;
	
	private bool shooted;
	public int shootedTime;
	
	public GameObject bullet;
	public GameObject aimBody;
	public GameObject firePoint;
	public GameObject fireBolt;
	
	public int move;
	public float z;
	
	public AudioClip fireSound;
	
	public Renderer[] Renderers;
	public BoxCollider2D[] Boxes;
	
	public static bool death;


	// Use this for initialization
	void Start () {

		// A missing key reads 0, which is raised to one bullet.
		bullets = PlayerPrefs.GetInt ("MaxBullets");
		if (bullets == 0)
			bullets = 1;

		shoots = 0;
		cloack = shootedTime;
		death = false;
		
		for (int i=0; i < Renderers.Length; i++)
		{
			Renderers[i].enabled = true;
		}
		for (int n=0; n < Boxes.Length; n++)
		{
			Boxes[n].enabled = true;
		}
	}
	
	void FixedUpdate () 
	{
		timerText.text = string.Empty + (int)cloack;
		bulletsText.text = string.Empty + bullets;
		
		z = aimBody.transform.rotation.z * 120;
		
		if (death == false)
		{
			// rotation.z is the quaternion component, the sine of half the angle, so the limit of
			// 30 on z*120 stops the turn at about 29 degrees either way. Each step turns 0.5
			// degrees.
			if (aimBody.transform.rotation.z*120 < 30 && move == 1)
			{
				aimBody.transform.Rotate (0f ,0f, 0.5f);
			}
			if (aimBody.transform.rotation.z*120 > -30 && move == -1)
			{
				aimBody.transform.Rotate (0f ,0f, -0.5f);
			}
		}else
		{
			cloack += Time.deltaTime;
			Final.SetActive(true);
			ScoreBehaviourScript.score = 0;
			
			for (int h=0; h < Renderers.Length; h++)
			{
				Renderers[h].enabled = false;
			}
			for (int k=0; k < Boxes.Length; k++)
			{
				Boxes[k].enabled = false;
			}
		}
		if (shoots <= 0 && shooted == true)
		{
			if(cloack <= 0)
			{
				Final.SetActive(true);
			} 
			else 
			{
				cloack -= Time.deltaTime;
			}
		} else if (shoots >0 ) 
		{
			cloack = shootedTime;
		}
		if (shoots < 0)
			shoots = 0;
	}
	public void Up()
	{
		move = 1;
	}
	public void Down()
	{
		move = -1;
	}
	public void Zero()
	{
		move = 0;
	}
	
	private void Shoot()
	{
		if (death == false)
		{ 
			if (bullets>0 && aimBody.active == true)
			{
				
				Instantiate (fireBolt,firePoint.transform.position, aimBody.transform.rotation);
				Instantiate (bullet,firePoint.transform.position, aimBody.transform.rotation);
				
				GameObject game =  GameObject.FindGameObjectWithTag("GameController");
				game.SendMessage("PlaySound",fireSound);
				
				GameObject camera =  GameObject.FindGameObjectWithTag("MainCamera");
				camera.SendMessage("ShakeCamera",0.1f);
				
				bullets--;
				shoots++;
				
				shooted = true;
			}
		}
	}
	public static void Shooted()

	{
		shoots = 1;
	}
}
