using UnityEngine;

public class LayerControll : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Objects on layer 8 never collide with each other.
		Physics2D.IgnoreLayerCollision(8, 8);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
