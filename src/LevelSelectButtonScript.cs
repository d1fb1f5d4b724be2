/*
 * Drives one level button whose target follows the static ScenesManangerScript.levelSection. It
 * shows that section's level number, enables itself once unlockedLevels reaches that number, and
 * loads the matching scene from levelToGo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectButtonScript : MonoBehaviour {

	public int [] levelValue;
	public Button levelButton;
	public string [] levelToGo;
	public Text buttonText;
	
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
		if (ScenesManangerScript.unlockedLevels >= levelValue[ScenesManangerScript.levelSection] )
		{
			levelButton.interactable = true;
		}
		else
		{
			levelButton.interactable = false;
		}
		buttonText.text = string.Empty + levelValue[ScenesManangerScript.levelSection];
		
	}

	public void GoTo()
	{
		SceneManager.LoadScene (levelToGo [ScenesManangerScript.levelSection]);
	}

}
