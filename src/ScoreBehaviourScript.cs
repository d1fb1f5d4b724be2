/*
 * Holds the score, best score and coin totals as statics and shows them on the UI. Start loads the
 * coins and this level's best score from PlayerPrefs. SaveScore, called by message at the end of a
 * round, stores a new best and turns the gain over the old best into coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBehaviourScript : MonoBehaviour 
{

	public Text Score;
	public Text Score2;
	public Text BestScore;
	public Text BestScore2;
	public Text EarnedCoins;
	public Text Coins;

	public static int score = 0;
	public static int bestScore;
	public static int earnedCoins;

	public static int coins;

	public int level;
	public static int level2;

	public string coinsTextStrings;

	public int maxLevel;
	public static int maxLevels;

	public bool shop;

	public int coinsMultiplayer;

	void Start () 
	{
		maxLevels = maxLevel;
		earnedCoins = 0;
		score = 0;
		coins = PlayerPrefs.GetInt ("Coins");
		bestScore = PlayerPrefs.GetInt ("Score" + level);
	}
	
	void Update () 
	{
		level2 = level;
		if (shop == false) 
		{
			Score.text = "SCORE: " + score;
			Score2.text = "SCORE: " + score; 
			BestScore.text = "BEST: " + bestScore;
			BestScore2.text = "BEST: " + bestScore;
			EarnedCoins.text = "COINS: +" + earnedCoins;
		}

		Coins.text = coinsTextStrings + coins;
	}

	public void SaveScore()
	{
		if (score > bestScore && shop == false)
		{
			PlayerPrefs.SetInt ("Score" + level, score);
			GetCoins();

		}
		Debug.Log ("Saved");
	}

	void GetCoins()
	{
		// Integer division counts whole hundreds gained. For example, best 250 and score 730 with
		// multiplier 2 give 480/100 = 4, then 4 × 2 = 8 coins.
		earnedCoins +=  ((score - bestScore)/ 100 ) * coinsMultiplayer;
		coins += earnedCoins;
		PlayerPrefs.SetInt ("Coins", coins);
	}
}
