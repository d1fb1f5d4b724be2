/*
 * Handles scene changes, level unlocking, the level-section picker and ads. Static fields carry
 * state across scene loads: the level buttons read unlockedLevels and levelSection, the end panel
 * reads leveltounlocks, and ADCounter counts scene changes made through Restart, GoToNextStage,
 * GoToLevels and GoToShop. Each frame, Update sets the ad buttons by ad readiness, shows a video
 * ad once the counter passes MaxADCounter, and refreshes the section buttons when levelsBool is
 * set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ScenesManangerScript : MonoBehaviour 

{
	public string Levels;

	public string NextStage;

	public static int unlockedLevels = 0;
	public static int levelSection  = 0;

	public int levelselectionMax;
	public int readerUnlockLevels;
	public bool levelsBool;

	public Button [] sectionButtons;
	public Text levelSectionText;

	public int levelToUnlock;
	public static int leveltounlocks;

	[Header("ADS")]

	[Space(5)]


	public int MaxADCounter;
	public int AdCounterReciver;
	public static int ADCounter;

	public GameObject AdWindow;
	public Button [] AdButtons;



	void Start () 
	{
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		// Copies this scene's inspector value into the static that FinalBehaviourScript reads on
		// success.
		leveltounlocks = levelToUnlock;
		unlockedLevels = PlayerPrefs.GetInt ("UnlockedLevels");
	}

	void Update()
	{
		AdButtonsSqueme ();
		AdMananger ();
		readerUnlockLevels = unlockedLevels;
		if (levelsBool == true)
		{
			ButtonsChanger ();
		}
	
	}

	public void GoToShop()
	{
		SceneManager.LoadScene("Shop");
		ADCounter++;
	}

	public void Restart()

	{
		Scene scene = SceneManager.GetActiveScene ();
		SaveCoins ();
		ADCounter++;
		SceneManager.LoadScene (scene.name);

	}

	public void GoToNextStage()
	{
		SaveCoins ();
		ADCounter++;
		SceneManager.LoadScene (NextStage);
	}
	public void GoToLevels()
	{
		SaveCoins ();
		ADCounter++;
		SceneManager.LoadScene (Levels);
	}

	public void SaveCoins ()
	{
		PlayerPrefs.SetInt ("Coins", ScoreBehaviourScript.coins);
		PlayerPrefs.SetInt ("UnlockedLevels", unlockedLevels);
	}
	
	/// <summary>
	/// Keeps levelSection within 0 to levelselectionMax, since LevelSelectButtonScript indexes its
	/// arrays with it.
	/// </summary>
	public void AddLevelSelection()
	{
		if (levelSection < levelselectionMax)
		{
			levelSection +=1;
		}
	}
	
	public void SubtractLevelSelection()
	{
		if (levelSection > 0)
		{
			levelSection -=1;
		}
	}

	void ButtonsChanger()
	{
		// Sections are shown 1-based, so levelSection 0 reads as 1. Index 1 is the next-section
		// button and index 0 the previous one.
		levelSectionText.text = string.Empty + (levelSection+1);

		if (levelSection < levelselectionMax)
		{
			sectionButtons[1].interactable = true;
		}
		else
		{
			sectionButtons[1].interactable = false;
		}
		
		if (levelSection > 0)
		{
			sectionButtons[0].interactable = true;
		}
		else
		{
			sectionButtons[0].interactable = false;
		}
	

	}

	public static void UnlockNextLevel (int levelToUnlock)
	{
		// Only raises the unlocked count: unlocking 3 when 5 is stored keeps 5. The value is saved
		// either way.
		if (unlockedLevels < levelToUnlock)
		{
			unlockedLevels = levelToUnlock;
		}
		PlayerPrefs.SetInt ("UnlockedLevels", unlockedLevels);
	}

	void AdMananger()
	{
		AdCounterReciver = ADCounter;
		// With MaxADCounter 3, the fourth counted scene change shows the ad on the next frame this
		// script runs, and the count restarts from 0.
		if(ADCounter > MaxADCounter)
		{
			Advertisement.Show("video");
			ADCounter = 0;
		}
	}

	public void ShowAD()
	{
		if (Advertisement.IsReady()) 
		{
		var options = new ShowOptions { resultCallback = SkipLevel };
		Advertisement.Show ("rewardedVideo", options);
		}

	}

	public void SkipLevel(ShowResult result)
	{
		// Only a finished view unlocks and changes the stage. A skipped or failed one leaves the
		// player on this screen.
		if (result == ShowResult.Finished) {
			UnlockNextLevel (levelToUnlock);
			GoToNextStage();
		}
	}

	public void OpenAdWindow()
	{
		AdWindow.SetActive (true);
	}
	public void CloseAdWindow()
	{
		AdWindow.SetActive (false);
	}

	public void AdButtonsSqueme()
	{
		if(Advertisement.IsReady())
		{
			if (AdButtons.Length > 0)
			{
				for (int r=0; r < AdButtons.Length; r++)
				{
					AdButtons[r].interactable = true;
				}

			}
		} else {
			if (AdButtons.Length > 0)
			{
				for (int r1=0; r1 < AdButtons.Length; r1++)
				{
					AdButtons[r1].interactable = false;
				}
			
			}
		}

	}

}
