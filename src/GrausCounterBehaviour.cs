using UnityEngine;
using UnityEngine.UI;

public class GrausCounterBehaviour : MonoBehaviour {

	public GameObject Target;
	public Text counter;
	

	// Update is called once per frame
	void Update () 
	{
		// rotation.z is the quaternion component, not degrees. The ×120 matches PlayerScript's aim
		// limits.
		counter.text = string.Empty + (int)(Target.transform.rotation.z * 120);
	
	}
}
