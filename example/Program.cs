/*
 * Builds a whole play scene in code (menu camera and mount, a social object with two buttons,
 * canvas texts, hearts, cannon parts, a hidden prefab holder and three spawner windows), then
 * drives it with Engine.Frame and prints numbered checkpoints. Time moves only through Frame, so
 * each printed value depends on how many half-second frames ran before it. Sign-in, score and
 * achievement reports and the button clicks come first. Then frames run until three patients
 * exist, and patients are dropped on the ground one at a time until the Lost animator gets a
 * trigger.
 */
using System;
using System.Linq;
using Minevik.social;
using UnityEngine;
using UnityEngine.UI;

// Camera.main finds its camera through the MainCamera tag.
GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
MenuCamControl_JS menuCamera = cameraObject.AddComponent<MenuCamControl_JS>();
menuCamera.cameraComponent = cameraObject.AddComponent<Camera>();
GameObject mount = new GameObject("Play mount");
mount.transform.position = new Vector3(0, 0, 10);
menuCamera.setMount(mount.transform);

GameObject social = new GameObject("Social");
// LEADERBOARDIDS.Start runs at the first Frame, not here, so the high_score entry is already in
// the list when Start hands it to LeaderboardManager.
social.AddComponent<LEADERBOARDIDS>().leaderboardIds.Add(new LEADERBOARDIDS.LeaderboardId { leaderboardId = "high_score" });
Button leaderboardButton = new GameObject("Leaderboard").AddComponent<Button>();
leaderboardButton.gameObject.AddComponent<OpenLeaderboard>();
Button achievementButton = new GameObject("Achievements").AddComponent<Button>();
achievementButton.gameObject.AddComponent<OpenAchievement>();

// Tagged objects are looked up with FindGameObjectWithTag, which sees only active objects;
// PatientCreate parents each new patient under the one tagged patients.
GameObject canvas = new GameObject("Canvas") { tag = "canvas" };
Text score = new GameObject("UI", canvas).AddComponent<Text>();
score.text = "40";
new GameObject("UI2", canvas).AddComponent<Text>().text = "0/5";
GameObject life = new GameObject("Life") { tag = "life" };
Animator lost = new GameObject("Lost").AddComponent<Animator>();
new GameObject("Back_menu");
GameObject cannon = new GameObject("Cannon");
GameObject patients = new GameObject("Patients") { tag = "patients" };
Collider2D ground = new GameObject("Ground") { tag = "ground" }.AddComponent<Collider2D>();
// Prefabs is inactive, so the Patient and Tomb templates under it are inactive in hierarchy: Frame
// gives them no Start or Update and Find skips them. Instantiate copies activeSelf but no parent,
// so each copy is live.
GameObject prefabs = new GameObject("Prefabs");
prefabs.SetActive(false);
GameObject patient = new GameObject("Patient", prefabs);
// Copies of Patient share this one Tomb reference, since Instantiate clones components memberwise.
patient.AddComponent<PatientDead>().tomb = new GameObject("Tomb", prefabs);
GameObject containers = new GameObject("Containers");
for (int i = 0; i < 3; i++)
{
	new GameObject("Heart", life);
	new GameObject("Cannon part", cannon);
	// Windows sit at x 0, 2 and 4. Child 0 is Frame and child 1 is Glass, which the last print
	// reads through GetChild(1).
	GameObject spawner = new GameObject("Window " + i, containers);
	spawner.transform.position = new Vector3(2 * i, 4, 10);
	spawner.AddComponent<PatientCreate>().patient = patient;
	new GameObject("Frame", spawner);
	new GameObject("Glass", spawner).AddComponent<SpriteRenderer>();
}
// GetChild(2) is the third Cannon part, so the loop must make at least three.
Cannon cannonScript = cannon.transform.GetChild(2).gameObject.AddComponent<Cannon>();
containers.AddComponent<Patients>();

Console.WriteLine("2. Sign-in at the first frame:");
// Five half-second frames bring Time.time to 2.5 s; the first of them runs every Start.
for (int i = 0; i < 5; i++)
{
	Engine.Frame(0.5f);
}
Console.WriteLine("1. Menu camera: " + cameraObject.transform.position + ", field of view " + menuCamera.cameraComponent.fieldOfView);
Console.WriteLine("5. ReportScore and 6. UnlockAchievement:");
LeaderboardManager.ReportScore(120, "high_score");
LeaderboardManager.UnlockAchievement("first_rescue");
Console.WriteLine("3. Leaderboard button clicked:");
leaderboardButton.onClick.Invoke();
Console.WriteLine("4. Achievements button clicked:");
achievementButton.onClick.Invoke();

Console.WriteLine("7. Patients spawning:");
// Each pass advances half a second and prints the patient names until three sit under Patients.
while (patients.transform.childCount < 3)
{
	Engine.Frame(0.5f);
	Console.WriteLine("   t=" + Time.time + "s: " + string.Join(", ", patients.transform.Cast<Transform>().Select(p => p.name)));
}
Console.WriteLine("8. Patients touching the ground:");
while (!lost.triggers.Any())
{
	// Takes whichever patient is first on this pass; a destroyed one leaves the list when Frame
	// removes it and unparents it.
	Transform fallen = patients.transform.GetChild(0);
	fallen.gameObject.SendMessage("OnTriggerEnter2D", ground);
	Engine.Frame(0.5f);
	// The count printed as tombs is the camera's child count.
	Console.WriteLine("   " + fallen.name + " fell: score " + score.text + ", lives " + life.transform.childCount + ", tombs " + cameraObject.transform.childCount + ", people_die " + PlayerPrefs.GetInt("people_die"));
}
Engine.Frame(2);
// GameObject.Find skips inactive objects, and the bool conversion turns null into false, so this
// prints whether Back_menu is still active.
Console.WriteLine("9. Game over: Lost trigger " + lost.triggers[0] + ", Back_menu shown " + (bool)GameObject.Find("Back_menu") + ", cannon enabled " + cannonScript.enabled);
// Child 1 of the first window is its Glass renderer.
Console.WriteLine("   patients 2s later " + patients.transform.childCount + ", window glass " + containers.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().color);
