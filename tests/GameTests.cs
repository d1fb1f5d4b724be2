using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of ../shared/JOBS.md, driven through the example's scenes and commands, then
/// the rules the jobs rest on. The engine's state is static, as in Unity, so all run in one class, one
/// at a time, each from cleared PlayerPrefs and its own scene load.
/// </summary>
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		ScenesManangerScript.ADCounter = 0;
		ScenesManangerScript.levelSection = 0;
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

	static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
	static string TextOf(string name) => Find(name).GetComponent<Text>().text;
	static bool On(string name) => Find(name).GetComponent<Button>().interactable;
	static string Skin(string name) => Find(name).GetComponent<SpriteRenderer>().sprite.name;
	static string Scene => SceneManager.GetActiveScene().name;

	[Fact]
	public void AimTurnsTheTurretAndHoldsOnZero()
	{
		Play("Level1", "Player Up", "wait 1");
		Assert.Equal("25", TextOf("Graus"));
		Run("Player Zero", "wait 1");
		Assert.Equal("25", TextOf("Graus"));
	}

	[Fact]
	public void AimStopsAtThirtyBothWays()
	{
		Play("Level1", "Player Up", "wait 2");
		Assert.Equal("30", TextOf("Graus"));
		Run("Player Down", "wait 4");
		Assert.Equal("-30", TextOf("Graus"));
	}
}
