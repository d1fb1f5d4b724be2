/*
 * Ends a fired bullet and reacts to what it hits. After more than five seconds alive it explodes
 * on its own. On contact, the other object's tag picks the outcome: an Enemy is scored and
 * deactivated, a Break wall loses a life, and a Death surface or the Player ends the bullet, with
 * a Player hit also setting PlayerScript.death. Every path that removes the bullet lowers
 * PlayerScript.shoots. Sounds and shake go by SendMessage to the objects tagged GameController and
 * MainCamera.
 */
using UnityEngine;

public class BulletColisionScript : MonoBehaviour {

	public GameObject Explosion;
	public GameObject Bload;
	public GameObject ExplosionParticles;
	public GameObject player;

	public AudioClip BounceSound;
	public AudioClip ExplosionSound;
	public AudioClip KillSound;

	private float lifeTime;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Adds seconds rather than frames, so the check below passes once just over five seconds
		// have gone by.
		lifeTime += Time.deltaTime; 
		if (lifeTime > 5)
		{
			PlayerScript.shoots--;
			lifeTime=0;
				
			GameObject game =  GameObject.FindGameObjectWithTag("GameController");
			game.SendMessage("PlaySound",ExplosionSound);
			Instantiate(ExplosionParticles,transform.position,transform.rotation);
			Destroy(gameObject); 
		}

	}

	void OnCollisionEnter2D (Collision2D col)
	{
		if (col.gameObject.tag == "Enemy")
		{
			GameObject game =  GameObject.FindGameObjectWithTag("GameController");
			game.SendMessage("PlaySound",KillSound);

			GameObject camera =  GameObject.FindGameObjectWithTag("MainCamera");
			camera.SendMessage("ShakeCamera",0.1f);

			Instantiate(Bload,col.transform.position,col.transform.rotation);
			Instantiate(Explosion,col.transform.position,col.transform.rotation);

			col.gameObject.SendMessage("AddPoints");
			col.gameObject.SetActive(false);

			PlayerScript.shoots--;

			Destroy(gameObject);   
		}
		else 
			if (col.gameObject.tag != "Player")
		{
			// Reached for every tag other than Enemy and Player, so Break and Death hits also play
			// the bounce sound.
			GameObject game =  GameObject.FindGameObjectWithTag("GameController");
			game.SendMessage("PlaySound",BounceSound);
		}
		if (col.gameObject.tag == "Break")
			col.gameObject.SendMessage("LoseLife");

		if (col.gameObject.tag == "Death")
		{
			PlayerScript.shoots--;

			GameObject game =  GameObject.FindGameObjectWithTag("GameController");
			game.SendMessage("PlaySound",ExplosionSound);
			Instantiate(ExplosionParticles,transform.position,transform.rotation);
			Destroy(gameObject); 
		}

		if (col.gameObject.tag == "Player")
		{
			PlayerScript.shoots--;

			GameObject game =  GameObject.FindGameObjectWithTag("GameController");
			game.SendMessage("PlaySound",KillSound);

			GameObject camera =  GameObject.FindGameObjectWithTag("MainCamera");
			camera.SendMessage("ShakeCamera",0.1f);

			PlayerScript.death = true;

			Instantiate(Bload,transform.position,transform.rotation);

			Destroy(gameObject);
		}
	}
}
