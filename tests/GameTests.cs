/*
 * Tests the game scripts by building objects through the UnityEngine types, advancing time with
 * Engine.Frame and then checking scene state, PlayerPrefs and the social platform. The constructor
 * clears Engine's static state so tests never see each other's objects. BuildLevel assembles the
 * play scene with a chosen count of hearts and spawners and optional warm-up frames. Output
 * captures what Debug.Log and the platform's screens print by redirecting Console.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using Minevik.social;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	private GameObject cameraObject, life, patients, containers;
	private Text score, mission;
	private Collider2D ground;

	/// <summary>
	/// xUnit creates a new instance for each test, so objects, coroutines, PlayerPrefs,
	/// Social.Active and time are reset before every one.
	/// </summary>
	public GameTests()
	{
		Engine.Clear();
	}

	private static string Output(Action act)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		act();
		return output.ToString();
	}

	/// <summary>
	/// Spawner i sits at (i, 2, 0). Each warm-up frame is a whole second, so BuildLevel(3, 1, 5)
	/// ends at t=5 s. The mission text starts at 0/12.
	/// </summary>
	private void BuildLevel(int lives, int spawners, int frames)
	{
		cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
		cameraObject.AddComponent<Camera>();
		GameObject canvas = new GameObject("Canvas") { tag = "canvas" };
		score = new GameObject("UI", canvas).AddComponent<Text>();
		mission = new GameObject("UI2", canvas).AddComponent<Text>();
		mission.text = "0/12";
		life = new GameObject("Life") { tag = "life" };
		new GameObject("Lost").AddComponent<Animator>();
		new GameObject("Back_menu");
		GameObject cannon = new GameObject("Cannon");
		patients = new GameObject("Patients") { tag = "patients" };
		ground = new GameObject("Ground") { tag = "ground" }.AddComponent<Collider2D>();
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject patient = new GameObject("Patient", prefabs);
		patient.AddComponent<PatientDead>().tomb = new GameObject("Tomb", prefabs);
		containers = new GameObject("Containers");
		for (int i = 0; i < 3; i++)
		{
			new GameObject("Cannon part", cannon);
		}
		for (int i = 0; i < lives; i++)
		{
			new GameObject("Heart", life);
		}
		for (int i = 0; i < spawners; i++)
		{
			GameObject spawner = new GameObject("Window " + i, containers);
			spawner.transform.position = new Vector3(i, 2, 0);
			spawner.AddComponent<PatientCreate>().patient = patient;
			new GameObject("Frame", spawner);
			new GameObject("Glass", spawner).AddComponent<SpriteRenderer>();
		}
		// Index 2 relies on the three cannon parts made just above.
		cannon.transform.GetChild(2).gameObject.AddComponent<Cannon>();
		containers.AddComponent<Patients>();
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame(1);
		}
	}

	[Fact]
	public void MenuCameraGlidesToItsMountAndWidensWithTheStep()
	{
		cameraObject = new GameObject("Main Camera");
		cameraObject.transform.position = new Vector3(0, 0, -10);
		MenuCamControl_JS menuCamera = cameraObject.AddComponent<MenuCamControl_JS>();
		menuCamera.cameraComponent = cameraObject.AddComponent<Camera>();
		GameObject mount = new GameObject("Mount");
		mount.transform.position = new Vector3(10, 0, -10);
		menuCamera.setMount(mount.transform);

		// From x 0 toward a mount at x 10, one 0.1 s frame is expected to move the camera to x 1
		// and set the field of view to 62.
		Engine.Frame(0.1f);
		Assert.Equal(new Vector3(1, 0, -10), cameraObject.transform.position);
		Assert.Equal(62f, menuCamera.cameraComponent.fieldOfView, 4);

		// The new mount sits at the origin, so another 0.1 s is expected to take z from -10 to -9.
		menuCamera.setMount(new GameObject("Menu mount").transform);
		Engine.Frame(0.1f);
		Assert.Equal(-9f, cameraObject.transform.position.z, 4);
	}

	[Fact]
	public void LeaderboardIdsSignInAtTheFirstFrame()
	{
		LEADERBOARDIDS ids = new GameObject("Social").AddComponent<LEADERBOARDIDS>();

		Engine.Frame(0.1f);
		// Same checks that the list instance is shared, not copied.
		Assert.Same(ids.leaderboardIds, LeaderboardManager.LEADERBOARDIDS);
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.True(LeaderboardManager.IsInitialized());
	}

	[Fact]
	public void LeaderboardButtonShowsTheLeaderboardAndListsEachId()
	{
		GameObject social = new GameObject("Social");
		social.AddComponent<LEADERBOARDIDS>().leaderboardIds.Add(new LEADERBOARDIDS.LeaderboardId { leaderboardId = "high_score" });
		Button button = social.AddComponent<Button>();
		social.AddComponent<OpenLeaderboard>();
		Engine.Frame(0.1f);

		string shown = Output(button.onClick.Invoke);
		Assert.Contains("Leaderboards:", shown);
		Assert.Contains("high_score", shown);
	}

	[Fact]
	public void AchievementsButtonShowsWhenSignedInElseSignsIn()
	{
		PlayGamesPlatform.Activate();
		Button button = new GameObject("Achievements").AddComponent<Button>();
		button.gameObject.AddComponent<OpenAchievement>();

		// With no sign-in yet, the first click is expected to sign in instead of showing the
		// screen; only the second click prints it.
		Assert.DoesNotContain("Achievements:", Output(button.onClick.Invoke));
		Assert.True(LeaderboardManager.IsInitialized());
		Assert.Contains("Achievements:", Output(button.onClick.Invoke));
	}

	[Fact]
	public void ReportScoreReachesTheLeaderboardOnlyWhenSignedIn()
	{
		PlayGamesPlatform.Activate();

		// Before sign-in, the score is expected to be dropped while sign-in starts. The platform
		// signs in at once, so the second report lands.
		LeaderboardManager.ReportScore(50, "high_score");
		Assert.Empty(((PlayGamesPlatform)Social.Active).scores);
		Assert.True(LeaderboardManager.IsInitialized());
		LeaderboardManager.ReportScore(70, "high_score");
		Assert.Equal(70, ((PlayGamesPlatform)Social.Active).scores["high_score"]);
	}

	[Fact]
	public void UnlockAchievementReportsItAtOneHundred()
	{
		PlayGamesPlatform.Activate();
		LeaderboardManager.AuthAndroid();

		LeaderboardManager.UnlockAchievement("first_rescue");
		Assert.Equal(100, ((PlayGamesPlatform)Social.Active).achievements["first_rescue"]);
	}

	[Fact]
	public void EverySpawnerCreatesOnePatientOneASecond()
	{
		BuildLevel(3, 3, 0);

		// Ten half-second frames from t=0: the first patient is expected at t=2.5 s, then one more
		// each second, one per spawner.
		int[] counts = Enumerable.Range(0, 10).Select(i => { Engine.Frame(0.5f); return patients.transform.childCount; }).ToArray();
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 1, 2, 2, 3, 3 }, counts);
		Assert.Equal(new[] { "Window 0", "Window 1", "Window 2" }, patients.transform.Cast<Transform>().Select(p => p.name).OrderBy(n => n));
	}

	[Fact]
	public void PatientOnTheGroundCostsScoreALifeAndCallsAnotherUntilTheMissionIsDone()
	{
		BuildLevel(3, 1, 5);
		score.text = "40";
		GameObject patient = patients.transform.GetChild(0).gameObject;

		// A collider not tagged ground is expected to change nothing. The ground one costs 15
		// points (40 to 25), one heart and the patient, raises people_die to 1 and leaves a child
		// under the camera at (0, 2.16, 0).
		patient.SendMessage("OnTriggerEnter2D", new GameObject("Wall").AddComponent<Collider2D>());
		patient.SendMessage("OnTriggerEnter2D", ground);
		Engine.Frame(0.1f);
		Assert.Equal(new Vector3(0, 2.16f, 0), cameraObject.transform.GetChild(0).position);
		Assert.Equal("25", score.text);
		Assert.Equal(2, life.transform.childCount);
		// This is false through the bool conversion once Frame has removed the destroyed patient.
		Assert.False(patient);
		Assert.Equal(1, PlayerPrefs.GetInt("people_die"));

		Engine.Frame(1);
		// With the mission text at 12/12, the second fall again costs 15 (25 to 10), and no new
		// patient is expected in the next 2 s.
		mission.text = "12/12";
		Engine.Frame(0.1f);
		PatientDead second = patients.transform.GetChild(0).GetComponent<PatientDead>();
		second.gameObject.SendMessage("OnTriggerEnter2D", ground);
		Engine.Frame(2);
		Assert.Equal("10", score.text);
		Assert.Equal(0, patients.transform.childCount);
		Assert.Equal(2, PlayerPrefs.GetInt("people_die"));

		// From 10, a cost of 15 is expected to give 0, and an empty score text is expected to stay
		// empty.
		second.DecreaseScore(15);
		Assert.Equal("0", score.text);
		score.text = "";
		second.DecreaseScore(15);
		Assert.Equal("", score.text);
	}

	[Fact]
	public void LastLifeEndsTheGame()
	{
		// One heart and two windows. The first fall is expected to end the game: it fires
		// end_panel, hides Back_menu, disables Cannon and clears the patients. None come back
		// after 3 s, and each Glass turns black.
		BuildLevel(1, 2, 5);
		GameObject backMenu = GameObject.Find("Back_menu");

		patients.transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter2D", ground);
		Engine.Frame(0.1f);
		Assert.Equal(new[] { "end_panel" }, GameObject.Find("Lost").GetComponent<Animator>().triggers);
		Assert.False(backMenu.activeSelf);
		Assert.False(GameObject.Find("Cannon").transform.GetChild(2).GetComponent<Cannon>().enabled);
		Assert.Equal(0, patients.transform.childCount);
		Engine.Frame(3);
		Assert.Equal(0, patients.transform.childCount);
		Assert.All(containers.transform.Cast<Transform>(), s => Assert.Equal(Color.black, s.GetChild(1).GetComponent<SpriteRenderer>().color));
	}

	[Fact]
	public void TachChuoiSplitsAtTheSlash()
	{
		PatientDead patient = new GameObject("Patient").AddComponent<PatientDead>();

		// true gives the part before the slash and false the part after; with no slash, false
		// gives the whole string.
		Assert.Equal("3", patient.TachChuoi("3/10", true));
		Assert.Equal("10", patient.TachChuoi("3/10", false));
		Assert.Equal("10", patient.TachChuoi("310", false));
	}
}
