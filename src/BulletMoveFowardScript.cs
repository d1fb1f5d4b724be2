/*
 * Pushes a bullet once along its right axis. On each physics step while it exists, it resets
 * PlayerScript.shoots to 1.
 */
using UnityEngine;

public class BulletMoveFowardScript : MonoBehaviour 
{

	public float speedX = 700f;
	private Rigidbody2D rig;
	
	// Use this for initialization
	void Start () 
	{

		// A missing key reads 0, which is raised to the 700 floor.
		speedX = PlayerPrefs.GetInt("MaxBulletSpeed");
		if (speedX < 700)
			speedX = 700;

		rig = GetComponent <Rigidbody2D>();
		rig.AddForce(transform.right*speedX);
	}


	void FixedUpdate ()
	{
		PlayerScript.Shooted();
	}
}
