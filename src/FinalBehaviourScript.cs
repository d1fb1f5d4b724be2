/*
 * Sets up the end-of-round panel. A score of 500 or more shows SUCCESS, unlocks the level held in
 * ScenesManangerScript.leveltounlocks and enables advancing. A lower score shows FAIL and offers
 * the skip button only when an ad is ready. Either way it then asks the GameController object to
 * save the score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class FinalBehaviourScript : MonoBehaviour 
{

	public Text Sucess;
	public Color[] colors;

	public Button avanceButton;
	public Button skipButton;

	// Use this for initialization
	void Start () 
	{
		if (ScoreBehaviourScript.score >= 500)
		{
			skipButton.interactable = false;

			Sucess.text = "SUCCESS";
			Sucess.color = colors[0];

			ScenesManangerScript.UnlockNextLevel ( ScenesManangerScript.leveltounlocks);

			avanceButton.interactable = true;
		}
		else
		{
			Sucess.text = "FAIL";
			Sucess.color = colors[1];

			avanceButton.interactable = false;

			if (Advertisement.IsReady())
			{
				skipButton.interactable = true;
			}else
			{
				skipButton.interactable = false;
			}

		}
		GameObject game = GameObject.FindGameObjectWithTag("GameController");
		game.SendMessage ("SaveScore");



	}

	void Update ()
	{
		if (ScoreBehaviourScript.score >= 500)
		{
			if (skipButton.interactable ==true)
			{
				skipButton.interactable = false;
			}
		}
	}







}
