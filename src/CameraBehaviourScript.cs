using UnityEngine;

public class CameraBehaviourScript : MonoBehaviour 
{
	public float shakeTime;
	public float shakeAmount;

	public Vector3 inicial; 

	// Update is called once per frame
	void Update () {

		Vector3 cam = this.inicial;
		// The camera eases back toward inicial each frame. The shake offset is added afterwards,
		// so it settles once shakeTime runs out.
		Vector3 pos = Vector3.Lerp(this.transform.position, cam, 5f * Time.deltaTime);
		this.transform.position = pos;

		if (shakeTime > 0)
		{
	
			Vector2 ShakePos = Random.insideUnitCircle * shakeAmount;
			transform.position = new Vector3(transform.position.x+ShakePos.x,transform.position.y+ShakePos.y,transform.position.z);
			shakeTime -=Time.deltaTime;

		}
	}

	/// <summary>
	/// A new shake replaces the remaining time rather than adding to it.
	/// </summary>
	void ShakeCamera (float shakeTime2)
	{
		shakeTime = 0;
		shakeTime = shakeTime2;
	}
}
