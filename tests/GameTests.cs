/*
 * Plays the game's scenes through Host.Load and Host.Run as typed commands would, then checks
 * labels, buttons, sprites, PlayerPrefs, the scripts' static fields and printed output. xUnit
 * makes a new instance for every test, so the constructor resets PlayerPrefs and the statics and
 * points the console at a fresh writer each time. Play loads a scene and runs commands; Run
 * carries on in the same scene. Time moves only through "wait", one 0.02-second frame per step.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, driven through the example's scenes and commands, then
/// the rules the jobs rest on. The engine's state is static, as in Unity, so all run in one class, one
/// at a time, each from cleared PlayerPrefs and its own scene load.
/// </summary>
public class GameTests
{
	/// <summary>
	/// The console is pointed here, so "Scene", "Play" and "Ad" lines land in the writer of the
	/// test that caused them.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Statics survive scene loads, so without these resets one test's unlocks, ad count or
		// section would carry into the next.
		PlayerPrefs.DeleteAll();
		ScenesManangerScript.ADCounter = 0;
		ScenesManangerScript.levelSection = 0;
		Advertisement.result = ShowResult.Finished;
		Console.SetOut(output);
	}

	static void Play(string scene, params string[] commands)
	{
		Host.Load(scene);
		Run(commands);
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	/// <summary>
	/// Unlike GameObject.Find this also sees inactive objects, such as a hit target or the hidden
	/// final panel; prefabs, being out of Engine.objects, stay unseen.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
	/// <summary>
	/// Throws if the object or its component is missing, which fails the test.
	/// </summary>
	static string TextOf(string name) => Find(name).GetComponent<Text>().text;
	static bool On(string name) => Find(name).GetComponent<Button>().interactable;
	static string Skin(string name) => Find(name).GetComponent<SpriteRenderer>().sprite.name;
	static string Scene => SceneManager.GetActiveScene().name;

	[Fact]
	public void AimTurnsTheTurretAndHoldsOnZero()
	{
		// One second is 50 frames of turning up, after which the counter reads 25.
		Play("Level1", "Player Up", "wait 1");
		Assert.Equal("25", TextOf("Graus"));
		// Zero stops the turning, so a further second leaves the counter at 25.
		Run("Player Zero", "wait 1");
		Assert.Equal("25", TextOf("Graus"));
	}

	[Fact]
	public void AimStopsAtThirtyBothWays()
	{
		// Two seconds up and four seconds down both end at the limit, 30 and -30.
		Play("Level1", "Player Up", "wait 2");
		Assert.Equal("30", TextOf("Graus"));
		Run("Player Down", "wait 4");
		Assert.Equal("-30", TextOf("Graus"));
	}

	[Fact]
	public void ShootFiresAlongTheAimWithSoundAndShake()
	{
		// No frame runs after Shoot, so the clone's position and rotation still equal the fire
		// point and the aim.
		Play("Level1", "Player Up", "wait 1", "Player Zero", "Player Shoot");
		Assert.Equal(Find("FirePoint").transform.position, Find("Shot(Clone)").transform.position);
		Assert.Equal(Find("AimBody").transform.rotation, Find("Shot(Clone)").transform.rotation);
		Assert.NotNull(Find("FireBolt(Clone)"));
		Assert.Contains("Play Fire", output.ToString());
		// One frame lets the shot's scripts run: the counter reads 0 and the camera is off its
		// rest x, back within two decimals after a second.
		Run("wait 0.02");
		Assert.Equal("0", TextOf("Bullets"));
		Assert.NotEqual(0f, Find("Main Camera").transform.position.x);
		Run("wait 1");
		Assert.Equal(0f, Find("Main Camera").transform.position.x, 2);
	}

	[Fact]
	public void NoShotWithoutBulletsOrAfterDeath()
	{
		// The first shot is spent on Enemy1 and the second Shoot makes no clone; MaxBullets 3 is
		// set before the second load so bullets remain, and only hitting the Player stops the
		// shot.
		Play("Level1", "Player Shoot", "hit Enemy1", "Player Shoot");
		Assert.Null(Find("Shot(Clone)"));
		PlayerPrefs.SetInt("MaxBullets", 3);
		Play("Level1", "Player Shoot", "hit Player", "Player Shoot");
		Assert.Null(Find("Shot(Clone)"));
	}

	[Fact]
	public void ShotIsPushedAlongItsAimWithAtLeast700()
	{
		Play("Level1", "Player Up", "wait 1", "Player Zero", "Player Shoot", "wait 0.02");
		// AddForce adds force times deltaTime, so after one frame a push of 700 along the aim
		// gives 700 × 0.02 = 14 along AimBody.right.
		Vector3 push = Find("AimBody").transform.right * (700 * Time.deltaTime);
		Assert.Equal(push.x, Find("Shot(Clone)").GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.Equal(push.y, Find("Shot(Clone)").GetComponent<Rigidbody2D>().velocity.y, 3);
	}

	[Fact]
	public void HitTargetScoresHidesItAndBleeds()
	{
		// Enemy1 is worth 500 points, as Target sets it in the host.
		Play("Level1", "Player Shoot", "wait 0.2", "hit Enemy1");
		Assert.Equal(500, ScoreBehaviourScript.score);
		Assert.False(Find("Enemy1").active);
		Assert.Null(Find("Shot(Clone)"));
		Assert.Equal(Find("Enemy1").transform.position, Find("Blood(Clone)").transform.position);
		Assert.NotNull(Find("Explosion(Clone)"));
		Assert.Contains("Play Kill", output.ToString());
		Assert.Equal(0.1f, Find("Main Camera").GetComponent<CameraBehaviourScript>().shakeTime);
	}

	[Fact]
	public void WallsBounceBreakKillAndTurn()
	{
		Play("Level1", "Player Shoot", "wait 0.02", "hit Wall");
		Assert.Contains("Play Bounce", output.ToString());
		// BreakableWall has life 2: the first hit leaves "1" on its label and the second removes
		// it.
		Run("hit BreakableWall", "wait 0.02");
		Assert.Equal("1", TextOf("BreakableWall"));
		Run("hit BreakableWall", "wait 0.02");
		Assert.Null(Find("BreakableWall"));
		Assert.NotNull(Find("Explosion(Clone)"));
		Run("hit KillerWall");
		Assert.Null(Find("Shot(Clone)"));
		Assert.NotNull(Find("ExplosionParticles(Clone)"));
		// With direction 1 the rotating wall has turned to a positive z over the frames run.
		Assert.True(Find("RotatingWall").transform.rotation.z > 0);
	}

	[Fact]
	public void ShotExplodesOnItsOwnAfterFiveSeconds()
	{
		// 4.9 seconds is 245 frames and the shot is still alive; 0.2 more pass five seconds and it
		// is gone.
		Play("Level1", "Player Shoot", "wait 4.9");
		Assert.NotNull(Find("Shot(Clone)"));
		Run("wait 0.2");
		Assert.Null(Find("Shot(Clone)"));
		Assert.NotNull(Find("ExplosionParticles(Clone)"));
		Assert.Contains("Play Explosion", output.ToString());
	}

	[Fact]
	public void ShotHittingTheTurretFailsTheLevel()
	{
		// With two bullets, the first shot scores 250 on Enemy2 and the second hits the turret,
		// which fails the level and leaves the score at 0.
		PlayerPrefs.SetInt("MaxBullets", 2);
		Play("Level1", "Player Shoot", "hit Enemy2", "Player Shoot", "hit Player", "wait 0.02");
		Assert.Equal("FAIL", TextOf("Final"));
		Assert.Equal(0, ScoreBehaviourScript.score);
		Assert.All(Find("Player").GetComponent<PlayerScript>().Renderers, r => Assert.False(r.enabled));
	}

	[Fact]
	public void LevelEndsInSuccessAtTheGoal()
	{
		// 2.9 seconds after the kill the panel is still inactive and 0.2 more bring it up; success
		// unlocks level 2 and saves 500 as best and 10 coins.
		Play("Level1", "Player Shoot", "hit Enemy1", "wait 2.9");
		Assert.False(Find("Final").active);
		Run("wait 0.2");
		Assert.Equal("SUCCESS", TextOf("Final"));
		Assert.True(On("Advance"));
		Assert.False(On("Skip"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.Equal(500, PlayerPrefs.GetInt("Score1"));
		Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void LevelBelowTheGoalFailsAndOffersTheSkip()
	{
		Play("Level1", "wait 0.02");
		// The score is set and the panel shown by hand, so only the outcome of 499 is checked, one
		// below the 500 that succeeds elsewhere.
		ScoreBehaviourScript.score = 499;
		Find("Final").SetActive(true);
		Run("wait 0.02");
		Assert.Equal("FAIL", TextOf("Final"));
		Assert.False(On("Advance"));
		Assert.True(On("Skip"));
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockedLevels"));
	}

	[Fact]
	public void CoinsAreEarnedOnlyWhenTheBestIsBeaten()
	{
		// Best 200 is beaten by 500 + 250 = 750, which earns 10 coins; the restart scores 500,
		// below 750, so coins and best stay.
		PlayerPrefs.SetInt("Score1", 200);
		PlayerPrefs.SetInt("MaxBullets", 2);
		Play("Level1", "Player Shoot", "hit Enemy1", "Player Shoot", "hit Enemy2", "wait 3.1");
		Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(750, PlayerPrefs.GetInt("Score1"));
		Run("GameController Restart", "Player Shoot", "hit Enemy1", "wait 3.1");
		Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(750, PlayerPrefs.GetInt("Score1"));
	}

	[Fact]
	public void SuccessNeverLowersTheUnlockedLevels()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 5);
		Play("Level1", "Player Shoot", "hit Enemy1", "wait 3.1");
		Assert.Equal("SUCCESS", TextOf("Final"));
		Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevels"));
	}

	[Fact]
	public void ScenesLoadAndSaveCoinsAndUnlocks()
	{
		Play("Level1", "GameController GoToShop");
		Assert.Equal("Shop", Scene);
		ScoreBehaviourScript.coins = 40;
		ScenesManangerScript.unlockedLevels = 2;
		Run("GameController GoToLevels");
		Assert.Equal("Levels", Scene);
		Assert.Equal(40, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
		// Level1 is built three times, by Play, by GoToNextStage from level select and by Restart;
		// splitting on the text gives one more piece than there are matches.
		Run("GameController GoToNextStage", "GameController Restart");
		Assert.Equal(3, output.ToString().Split("Scene Level1").Length - 1);
	}

	[Fact]
	public void InterstitialShowsOnlyPastMaxADCounter()
	{
		// With MaxADCounter 3, three scene changes print no interstitial and the fourth does, with
		// ADCounter back at 0.
		Play("Levels", "GameController GoToShop", "GameController GoToLevels", "GameController GoToShop", "wait 0.02");
		Assert.DoesNotContain("Ad video", output.ToString());
		Run("GameController GoToLevels", "wait 0.02");
		Assert.Contains("Ad video", output.ToString());
		Assert.Equal(0, ScenesManangerScript.ADCounter);
	}

	[Fact]
	public void FailedLevelIsSkippedByWatchingAnAd()
	{
		Play("Level1", "Player Shoot", "hit Player", "wait 0.02", "GameController OpenAdWindow");
		Assert.True(Find("AdWindow").active);
		// The rewarded result is queued for the start of the next frame, so the wait delivers it;
		// Finished then moves to Level2 and unlocks it.
		Run("GameController ShowAD", "wait 0.02");
		Assert.Contains("Ad rewardedVideo", output.ToString());
		Assert.Equal("Level2", Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
	}

	[Fact]
	public void SkippedAdLeavesThePlayerInTheLevel()
	{
		// Set before Play so the queued result is Skipped, which keeps the level and unlocks
		// nothing.
		Advertisement.result = ShowResult.Skipped;
		Play("Level1", "GameController OpenAdWindow", "GameController ShowAD", "GameController CloseAdWindow", "wait 0.02");
		Assert.Equal("Level1", Scene);
		Assert.False(Find("AdWindow").active);
		Assert.Equal(0, ScenesManangerScript.unlockedLevels);
	}

	[Fact]
	public void LevelSelectPagesSectionsAndOpensUnlockedLevels()
	{
		// With one level unlocked, section 0 shows level 1 on and with levelselectionMax 1 only
		// Next is on; section 1 shows level 2, off because it is locked.
		PlayerPrefs.SetInt("UnlockedLevels", 1);
		Play("Levels", "wait 0.02");
		Assert.Equal("1", TextOf("LevelButton"));
		Assert.True(On("LevelButton"));
		Assert.Equal("1", TextOf("Section"));
		Assert.False(On("Back"));
		Assert.True(On("Next"));
		Run("GameController AddLevelSelection", "wait 0.02");
		Assert.Equal("2", TextOf("LevelButton"));
		Assert.False(On("LevelButton"));
		Assert.Equal("2", TextOf("Section"));
		Assert.True(On("Back"));
		Assert.False(On("Next"));
		// Commands call methods directly, so GoTo runs even on a button that is off.
		Run("LevelButton GoTo");
		Assert.Equal("Level2", Scene);
	}

	[Fact]
	public void LevelSectionsStayWithinTheirBounds()
	{
		// The section stays between 0 and levelselectionMax, which is 1 here.
		Play("Levels", "GameController SubtractLevelSelection");
		Assert.Equal(0, ScenesManangerScript.levelSection);
		Run("GameController AddLevelSelection", "GameController AddLevelSelection");
		Assert.Equal(1, ScenesManangerScript.levelSection);
	}

	[Fact]
	public void SkinIsBoughtEquippedAndWornByTargets()
	{
		// One rewarded ad gives 50 coins and Skin03 costs 30, leaving 20; the preview follows the
		// selection even to an unowned skin, while level targets wear the equipped one.
		Play("Shop", "Shop ShowAD", "wait 0.02", "Shop Skin03", "Shop BuySkin", "Shop EquipSkin", "wait 0.02");
		Assert.Equal(20, ScoreBehaviourScript.coins);
		Assert.Equal(1, PlayerPrefs.GetInt("SkinSave3"));
		Assert.False(Find("Price03").GetComponent<Text>().enabled);
		Assert.Equal("Skin03", Skin("Preview"));
		Run("Shop Skin05", "wait 0.02");
		Assert.Equal("Skin05", Skin("Preview"));
		Play("Level1", "wait 0.02");
		Assert.Equal("Skin03", Skin("Enemy1"));
	}

	[Fact]
	public void SkinNeedsItsCoinsSellsOnceAndEquipsOnlyWhenOwned()
	{
		// At 0 coins the buy fails; after 50 the second buy takes nothing more; Skin04 is not
		// owned, so equipping leaves AtualNPCSkin at 0.
		Play("Shop", "Shop Skin03", "Shop BuySkin");
		Assert.Equal(0, PlayerPrefs.GetInt("SkinSave3"));
		Run("Shop ShowAD", "wait 0.02", "Shop BuySkin", "Shop BuySkin");
		Assert.Equal(20, ScoreBehaviourScript.coins);
		Run("Shop Skin04", "Shop EquipSkin");
		Assert.Equal(0, PlayerPrefs.GetInt("AtualNPCSkin"));
	}

	[Fact]
	public void ShopTabsSwapPanelsAndButtonsFollowTheSelection()
	{
		// The open tab's button is off and the other on; after the Skin03 purchase Buy is off and
		// Equip on, and equipping turns Equip off.
		Play("Shop", "wait 0.02", "Shop UpgradeShopChanger", "wait 0.02");
		Assert.False(Find("SkinPanel").active);
		Assert.True(Find("UpgradePanel").active);
		Assert.True(On("SkinsTab"));
		Assert.False(On("UpgradesTab"));
		Run("Shop SkinShopChanger", "Shop ShowAD", "wait 0.02", "Shop Skin03", "Shop BuySkin", "wait 0.02");
		Assert.True(Find("SkinPanel").active);
		Assert.False(On("SkinsTab"));
		Assert.False(On("Buy"));
		Assert.True(On("Equip"));
		Run("Shop EquipSkin", "wait 0.02");
		Assert.False(On("Equip"));
	}

	[Fact]
	public void UpgradesAreBoughtAndUsedInTheNextLevel()
	{
		// Twenty ads give 1000 coins, enough for two upgrades at 500; Upgrade00 shows as 2 bullets
		// and Upgrade02 as a push of 750, 750 × 0.02 = 15 on x with the aim at zero.
		Play("Shop", Enumerable.Repeat("Shop ShowAD", 20).ToArray());
		Run("wait 0.02", "Shop UpgradeShopChanger", "Shop Upgrade00", "Shop BuySkin", "Shop Upgrade02", "Shop BuySkin");
		Run("GameController GoToLevels", "GameController GoToNextStage", "wait 0.02");
		Assert.Equal("2", TextOf("Bullets"));
		Run("Player Shoot", "wait 0.02");
		Assert.Equal(750 * Time.deltaTime, Find("Shot(Clone)").GetComponent<Rigidbody2D>().velocity.x, 3);
	}

	[Fact]
	public void UpgradeNeedsFiveHundredCoins()
	{
		// 499 is one coin short, so MaxBullets keeps reading 1 and no coins are taken.
		Play("Shop", "Shop UpgradeShopChanger", "Shop Upgrade00");
		ScoreBehaviourScript.coins = 499;
		Run("Shop BuySkin");
		Assert.Equal(1, PlayerPrefs.GetInt("MaxBullets"));
		Assert.Equal(499, ScoreBehaviourScript.coins);
	}

	[Fact]
	public void RewardedAdAddsFiftyCoins()
	{
		Play("Shop", "Shop ShowAD", "wait 0.02");
		Assert.Contains("Ad rewardedVideo", output.ToString());
		Assert.Equal("COINS: 50", TextOf("Coins"));
		Advertisement.result = ShowResult.Skipped;
		Run("Shop ShowAD", "wait 0.02");
		Assert.Equal("COINS: 50", TextOf("Coins"));
	}

	[Fact]
	public void ResetEverythingClearsTheSavedProgress()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 2);
		PlayerPrefs.SetInt("MaxBullets", 2);
		Play("Shop", "Shop ShowAD", "wait 0.02", "Shop Skin03", "Shop BuySkin", "Shop EquipSkin", "Shop ResetEverything", "wait 0.02");
		Assert.Equal("COINS: 0", TextOf("Coins"));
		Assert.True(Find("Price03").GetComponent<Text>().enabled);
		Assert.Equal(0, Find("Shop").GetComponent<ItensBehaviourScript>().changer);
		Assert.Equal(0, ScenesManangerScript.unlockedLevels);
		Assert.Equal(1, ItensBehaviourScript.maxBullets);
	}

	[Fact]
	public void MusicStartsWithTheScene()
	{
		Play("Level1");
		// The scene line comes first because Build prints it before the scripts' Start runs.
		Assert.StartsWith("Scene Level1" + Environment.NewLine + "Play Music", output.ToString());
	}

	[Fact]
	public void EffectsVanishAfterTheirTime()
	{
		// After 0.1 seconds FireBolt (0.5 s), Blood and Explosion (2 s) remain; 2.1 seconds more
		// pass the longest time.
		Play("Level1", "Player Shoot", "hit Enemy1", "wait 0.1");
		Assert.NotNull(Find("Blood(Clone)"));
		Assert.NotNull(Find("Explosion(Clone)"));
		Assert.NotNull(Find("FireBolt(Clone)"));
		Run("wait 2.1");
		Assert.DoesNotContain(Engine.objects, o => o.name.EndsWith("(Clone)"));
	}

	[Fact]
	public void ShotsIgnoreEachOther()
	{
		// Physics2D's ignored pairs are static and outlive each test, so the pair is cleared first
		// to show that loading Level1 sets it again.
		Physics2D.IgnoreLayerCollision(8, 8, false);
		Play("Level1");
		Assert.True(Physics2D.GetIgnoreLayerCollision(8, 8));
	}
}
