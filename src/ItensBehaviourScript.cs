/*
 * Runs the skin and upgrade shop and publishes the chosen NPC skin. In the shop scene (shopState),
 * the Skin and Upgrade methods record a selection, BuySkin spends ScoreBehaviourScript.coins on
 * it, EquipSkin stores an owned skin, and ShopStateUpdate refreshes the buttons each frame.
 * Outside the shop, the equipped skin read from PlayerPrefs is passed on. Ownership, the equipped
 * skin and upgrade levels are saved to PlayerPrefs here, while the coin total is only changed in
 * memory.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class ItensBehaviourScript : MonoBehaviour {

	/// <summary>
	/// Other scripts read this each frame as an index into their skin sprites. Update sets it to
	/// the previewed skin in the shop and to the equipped skin elsewhere.
	/// </summary>
	public static int atualNPCSkin;
	public int changer;
	public int shopChanger;

	public bool shopState;

	public int atualShop;

	public int atualUpgrade;
	/// <summary>
	/// Start overwrites these from PlayerPrefs. Missing keys read these same defaults, 1 and 700.
	/// </summary>
	public static int maxBullets = 1;
	public static int maxBulletSpeed = 700;

	public GameObject[] skinShopObjects; 
	public GameObject[] upgradeShopObjects; 

	public int[] skinPrice = new int[11];
	public Text[] skinButtonsTexts = new Text[11];
	public Button[] Buttons;

	public int[] skinBuyed = new int[11]; 

	// Use this for initialization
	void Start () 
	{
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");

		GetSave ();

		changer = PlayerPrefs.GetInt ("AtualNPCSkin");

		if (shopState) 
		{
			// Loops over skinButtonsTexts.Length, so skinBuyed needs at least as many entries. A
			// stored 1 hides that skin's price text because it is already owned.
			for (int u=0; u < skinButtonsTexts.Length; u++) 
			{
				skinBuyed [u] = PlayerPrefs.GetInt("SkinSave" + u);
				if (skinBuyed [u] == 1) 
				{
					skinButtonsTexts[u].enabled = false;
				}

			}
			SaveSkins ();
			SaveUpgrades ();

		}


	}
	
	// Update is called once per frame
	void Update () 
	{
		if (shopState)
			ShopStateUpdate ();

		if (shopState == false) 
		{
			atualNPCSkin = changer;
		}
		else
			atualNPCSkin = shopChanger;
	}

	public void Skin00()
	{
		shopChanger = 0;
	}
	public void Skin01()
	{
		shopChanger = 1;
	}
	public void Skin02()
	{
		shopChanger =2;
	}
	public void Skin03()
	{
		shopChanger =3;
	}
	public void Skin04()
	{
		shopChanger =4;
	}
	public void Skin05()
	{
		shopChanger =5;
	}
	public void Skin06()
	{
		shopChanger =6;
	}
	public void Skin07()
	{
		shopChanger =7;
	}
	public void Skin08()
	{
		shopChanger =8;
	}
	public void Skin09()
	{
		shopChanger =9;
	}
	public void Skin10()
	{
		shopChanger =10;
	}

	public void BuySkin()
	{
		if (atualShop == 0)
		{
			// A skin is bought only when it is affordable and not yet owned. The price comes from
			// skinPrice at the same index.
			if (ScoreBehaviourScript.coins >= skinPrice [shopChanger] && skinBuyed [shopChanger] == 0)
			{
				ScoreBehaviourScript.coins -= skinPrice [shopChanger];
				skinBuyed [shopChanger] = 1;

				skinButtonsTexts [shopChanger].enabled = false;
			}
			SaveSkins ();
		}
		else
		{
			// Upgrade ids come from Upgrade00 (1, one more bullet) and Upgrade02 (3, 50 more
			// speed). Each costs 500 coins, and id 0 buys nothing.
			if (atualUpgrade == 1)
			{
				if (ScoreBehaviourScript.coins >= 500)
				{
					maxBullets++;
					ScoreBehaviourScript.coins -= 500;
				}
			}
			if (atualUpgrade == 3)
			{
				if (ScoreBehaviourScript.coins >= 500)
				{
					maxBulletSpeed += 50;
					ScoreBehaviourScript.coins -= 500;	
				}
			}				
		}

		SaveUpgrades ();
		SaveSkins ();
	}

	public void EquipSkin()
	{
		if(skinBuyed [shopChanger] == 1)
			changer = shopChanger;
		SaveSkins ();

		PlayerPrefs.SetInt ("AtualNPCSkin", changer);
	}

	public void SaveSkins()
	{

		for (int r=0; r < skinBuyed.Length ; r++)
		{
			PlayerPrefs.SetInt("SkinSave" + r, skinBuyed[r]);
		}
	}
	public void SaveUpgrades()
	{
		PlayerPrefs.SetInt ("MaxBullets", maxBullets);
		PlayerPrefs.SetInt ("MaxBulletSpeed", maxBulletSpeed);
	}

	public void SkinShopChanger()
	{
		atualShop = 0;
	}
	public void UpgradeShopChanger()
	{
		atualShop = 1;
	}
	public void ShopStateUpdate()
	{
		// Index 3 acts as the buy button and index 2 as the equip button; index 2 is off for the
		// equipped skin or an unowned one.
		if (skinBuyed [shopChanger] == 1 && atualShop == 0) 
		{
			Buttons [3].interactable = false;
		}
		if (skinBuyed [shopChanger] == 0&& atualShop == 0 && ScoreBehaviourScript.coins >= skinPrice [shopChanger]) 
		{
			Buttons [3].interactable = true;
		}
		if (atualShop == 1 && ScoreBehaviourScript.coins >= 500 && atualUpgrade != 0) 
		{
			Buttons [3].interactable = true;
		}
		if (changer == shopChanger || skinBuyed [shopChanger] == 0) 
		{
			Buttons [2].interactable = false;
		} 
		else 
		{
			Buttons [2].interactable = true;
		}


		// Index 0 is switched off on the skin tab and index 1 on the upgrade tab. Each loop
		// indexes both object arrays with one array's length, so skinShopObjects and
		// upgradeShopObjects need the same length.
		if (atualShop == 0) 
		{
			Buttons [0].interactable = false;
			Buttons [1].interactable = true;
			for (int y = 0; y < skinShopObjects.Length; y++) 
			{
				skinShopObjects [y].SetActive (true);
				upgradeShopObjects [y].SetActive (false);

			}
		}
		else {
			Buttons [1].interactable = false;
			Buttons [0].interactable = true;

			for (int u = 0; u < upgradeShopObjects.Length; u++) 
			{
				skinShopObjects [u].SetActive (false);
				upgradeShopObjects [u].SetActive (true);

			}
		}
			
	}

	public void Upgrade00()
	{
		atualUpgrade = 1;
	}
	public void Upgrade02()
	{
		atualUpgrade = 3;
	}



	public void AddCoins()
	{
		ScoreBehaviourScript.coins +=50;
	}

	public void GetSave ()
	{
		maxBullets = PlayerPrefs.GetInt ("MaxBullets", 1);
		maxBulletSpeed = PlayerPrefs.GetInt ("MaxBulletSpeed", 700);
	}

	public void ShowAD()
	{
		if (Advertisement.IsReady()) 
		{
			// MoreCoins grants the coins once the view is finished.
			var options = new ShowOptions { resultCallback = MoreCoins };
		Advertisement.Show ("rewardedVideo", options);
		}

	}

	/// <summary>
	/// ShowAD binds this as the rewarded-video callback. Only a finished view adds the 50 coins of
	/// AddCoins.
	/// </summary>
	public void MoreCoins(ShowResult result)
	{
		if (result == ShowResult.Finished)
			AddCoins ();
	}

	public void ResetEverything()
	{
		// Wipes every saved key (coins, skins, upgrades, scores and level progress), then reloads
		// the scene so each Start rereads the defaults.
		PlayerPrefs.DeleteAll ();
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

}
