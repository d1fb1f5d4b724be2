using UnityEngine;

public class DestroyScript : MonoBehaviour 
{
	public float DestroyTime;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
		// Schedules removal DestroyTime seconds after each call.
		Destroy(gameObject, DestroyTime);	
	}
}
