/*
 * Configures a wall on each physics step. It can spin by rotateDirection degrees per step, tag
 * itself Death so bullets explode on it, or tag itself Break so bullet hits call LoseLife; a Break
 * wall blows up once its life reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class WallsBehaviour : MonoBehaviour 
{

	[Header("Rotate Config")]
	[Space(5)]
	public bool rotate;
	public float rotateDirection;

	[Header("Killing Config")]
	[Space(5)]
	public bool killer;
	
	[Header("Breaking Config")]
	[Space(5)]	
	public bool breakeble;
	public int life;
	public Text lifeText;
	public GameObject ExplosionEffect;

	void FixedUpdate () 
	{
		if (rotate == true)
		{
			Rotating();
		}
		if (killer == true)
		{
			gameObject.tag = "Death";
		}
		// This check runs after the killer check, so a wall with both options set ends up tagged
		// Break.
		if (breakeble == true)
		{
			Breaking();
		}

	}

	void Rotating()
	{
		transform.Rotate (0f, 0f, rotateDirection);
	}
	
	void Breaking()
	{
		gameObject.tag = "Break";
		lifeText.text = string.Empty + life;
		if (life <= 0)
		{
			Instantiate(ExplosionEffect,transform.position,transform.rotation);
			Destroy(gameObject);
		}
	}
	
	void LoseLife()
	{
		life -=1;
	}
}
