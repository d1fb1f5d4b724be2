using UnityEngine;

public class NPCBehaviourScript : MonoBehaviour 
{
	public int pointsValue;
	public Sprite[] NPCSkins;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
		// Every target needs a sprite for every skin index.
		GetComponent<SpriteRenderer> ().sprite = NPCSkins [ItensBehaviourScript.atualNPCSkin];
	}

	/// <summary>
	/// Reached by SendMessage from the shot collision.
	/// </summary>
	void AddPoints()
	{
		ScoreBehaviourScript.score += pointsValue;

		Debug.Log (pointsValue + "points added");
	}
}
