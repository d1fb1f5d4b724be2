/*
 * Eases the camera back toward the inicial position each frame. While shakeTime lasts, it adds a
 * random offset of up to shakeAmount. ShakeCamera, reached by SendMessage, starts a new shake.
 */
using UnityEngine;

public class CameraBehaviourScript : MonoBehaviour 
{
	public float shakeTime;
	public float shakeAmount;

	public Vector3 inicial; 

	// Update is called once per frame
	void Update () {

		transform.position = Vector3.Lerp(transform.position, inicial, 5f * Time.deltaTime);

		if (shakeTime > 0)
		{
	
			Vector2 ShakePos = Random.insideUnitCircle * shakeAmount;
			transform.position = new Vector3(transform.position.x+ShakePos.x,transform.position.y+ShakePos.y,transform.position.z);
			shakeTime -=Time.deltaTime;

		}
	}

	void ShakeCamera (float shakeTime2)
	{
		shakeTime = shakeTime2;
	}
}
