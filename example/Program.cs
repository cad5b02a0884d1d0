using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host: builds the scenes the scripts look up, runs their frames and hands them the player's
/// input, one command a line from standard input.
/// </summary>
public static class Program
{
	/// <summary>
	/// Seconds each frame advances. "wait" turns seconds into frames with it, so "wait 1.5" runs 15
	/// frames.
	/// </summary>
	const float Frame = 0.1f;

	public static void Main()
	{
		Start();
		string line;
		// Reads until standard input ends, where ReadLine returns null.
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>Loads the first scene, runs a frame, then opens the main menu and shows it.</summary>
	public static void Start()
	{
		// Index 0 is the ads scene. Its frame runs before the menu loads, and the tests expect
		// AdsManager.instance from then on.
		RegisterScenes();
		Application.LoadLevel(0);
		EngineHost.RunFrame(Frame);
		Application.LoadLevel("MainMenu");
		EngineHost.RunFrame(Frame);
		PrintScreen();
	}

	/// <summary>Takes one of the player's commands, runs its frames and prints the screen.</summary>
	public static void Command(string line)
	{
		// Splits at the first space only, so the argument keeps any further spaces. An empty line
		// gives an empty command word and falls to "unknown command".
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		// Every accepted command runs one frame unless "wait" sets its own count.
		int frames = 1;
		try
		{
			switch (words[0])
			{
				case "slider":
					MainMenu menu = Object.FindObjectOfType<MainMenu>();
					if (menu == null || !float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
					{
						// Rejected input runs no frame and prints no screen.
						Console.WriteLine("no slider here, or no number: " + line);
						return;
					}
					menu.CamSlider.value = value;
					// Called after the value is set, so the handler reads the new value. Tests
					// check that it reaches PlayerPrefs "CamValue".
					menu.updateCamSentivityValue();
					break;
				case "play":
					if (Object.FindObjectOfType<MainMenu>() == null)
					{
						Console.WriteLine("no Play button here");
						return;
					}
					Object.FindObjectOfType<MainMenu>().Play();
					break;
				case "touch":
				case "leave":
					// FindGameObjectWithTag returns only active objects. Since every book level
					// but the shown one is inactive, "touch baldi" reaches that level's Baldi.
					GameObject other = GameObject.FindGameObjectWithTag(argument);
					Player player = Object.FindObjectOfType<Player>();
					if (other == null || player == null)
					{
						Console.WriteLine("no active object tagged '" + argument + "', or no player");
						return;
					}
					// Delivered as a trigger message to the player's scripts, carrying the touched
					// object's collider.
					player.gameObject.SendMessage(words[0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
					break;
				case "answer":
				case "pause":
				case "resume":
				case "menu":
					UIScript ui = Object.FindObjectOfType<UIScript>();
					// "answer" is taken only while the input field is active in the hierarchy,
					// that is, while the problem panel is open.
					if (ui == null || (words[0] == "answer" && !ui.inputf.gameObject.activeInHierarchy))
					{
						Console.WriteLine("nothing here takes '" + words[0] + "'");
						return;
					}
					if (words[0] == "answer")
					{
						// Fills the field as typing would, then submits the same text.
						ui.inputf.text = argument;
						ui.GetInput(argument);
					}
					else if (words[0] == "pause")
						ui.Btn_Paused();
					else if (words[0] == "resume")
						ui.Btn_Resume();
					else
						ui.GotoMainMenu();
					break;
				case "wait":
					if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
					{
						Console.WriteLine("wait takes seconds: " + line);
						return;
					}
					// Rounds to whole frames: 0.04 s gives 0.4 and so no frame. A negative count
					// runs none either.
					frames = (int)Math.Round(seconds / Frame);
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					return;
			}
			for (int i = 0; i < frames; i++)
				EngineHost.RunFrame(Frame);
		}
		catch (Exception e)
		{
			// The engine logs what a script throws and goes on with the next frame.
			Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message);
		}
		// Also printed after a caught exception, so the screen after a throwing frame is shown.
		PrintScreen();
	}

	/// <summary>Prints the active objects under the Canvas that have no active child, then, while a
	/// book level is active, how far Baldi stands from the player.</summary>
	static void PrintScreen()
	{
		List<string> shown = new List<string>();
		// Only the Canvas subtree counts. The menu and game scenes each build one.
		GameObject canvas = GameObject.Find("Canvas");
		if (canvas != null)
			Leaves(canvas.transform, shown);
		string line = "screen: " + string.Join(", ", shown);
		GameObject levels = GameObject.Find("BookLevels");
		for (int i = 0; levels != null && i < levels.transform.childCount; i++)
		{
			Transform level = levels.transform.GetChild(i);
			if (level.gameObject.activeSelf)
			{
				// Child 0 is Baldi and child 1 the Player, by the order BuildGamePlay makes them.
				// With Baldi at (10,0,0) and the player at the origin this prints 10.0.
				Vector3 way = level.GetChild(0).position - level.GetChild(1).position;
				line += string.Format(CultureInfo.InvariantCulture, " | Baldi {0:F1} from the player", Math.Sqrt(way.x * way.x + way.y * way.y + way.z * way.z));
			}
		}
		Console.WriteLine(line);
	}

	/// <summary>
	/// Depth-first in sibling order, collects each active object that has no collected active
	/// descendant. Inactive subtrees are skipped whole.
	/// </summary>
	static void Leaves(Transform parent, List<string> shown)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (!child.gameObject.activeSelf)
				continue;
			int before = shown.Count;
			Leaves(child, shown);
			// A child with a collected descendant is left out, so a panel shows only through its
			// contents.
			if (shown.Count > before)
				continue;
			if (child.GetComponent<Text>() != null)
				shown.Add(child.name + " \"" + child.GetComponent<Text>().text + "\"");
			else if (child.GetComponent<Slider>() != null)
				shown.Add(child.name + " " + child.GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture));
			else
				shown.Add(child.name);
		}
	}

	/// <summary>Registers the game's scenes in build order: the ad front end, MainMenu, GamePlay.</summary>
	public static void RegisterScenes()
	{
		EngineHost.Register("Ads", BuildAds);
		EngineHost.Register("MainMenu", BuildMainMenu);
		EngineHost.Register("GamePlay", BuildGamePlay);
	}

	static void BuildAds()
	{
		AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
		// Tests match these exact ids in the "ad:" lines.
		ads.androidAdmobAppId = "admob-app-id";
		ads.androidAdmobBanner = "admob-banner-id";
		ads.androidAdmobInterstitial = "admob-interstitial-id";
		ads.androidUnityId = "unity-game-id";
	}

	static void BuildMainMenu()
	{
		GameObject canvas = new GameObject("Canvas");
		MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		// Under a Canvas so the screen shows the slider and its value.
		menu.CamSlider = Make("CamSlider", canvas).AddComponent<Slider>();
	}

	static void BuildGamePlay()
	{
		GameObject gamePlay = new GameObject("GamePlay") { tag = "GamePlay" };
		UIScript ui = gamePlay.AddComponent<UIScript>();

		ui.BookLevels = new GameObject("BookLevels");
		// Seven book levels, 0 to 6, all inactive. Scripts and tests address children by index, so
		// this creation order is fixed: 0 Baldi, 1 Player, 2 Marker2, 3 Marker3, 4 Prize, 5
		// DPPosition, 6 PrinciplePosition.
		for (int i = 0; i < 7; i++)
		{
			GameObject level = Make("Level" + i, ui.BookLevels, false);
			GameObject baldi = Make("Baldi", level, true, "baldi", new Vector3(10, 0, 0));
			baldi.AddComponent<BoxCollider>();
			baldi.AddComponent<NavMeshAgent>();
			baldi.AddComponent<baldiMove>();
			Make("BaldiModel", baldi).AddComponent<Animator>().enabled = false;
			Make("Player", level, true, "Player").AddComponent<Player>();
			Make("Marker2", level, true, null, new Vector3(20, 0, 0));
			Make("Marker3", level, true, null, new Vector3(0, 0, -5));
			Make("Prize", level, false, null, new Vector3(0, 0, 3));
			Make("DPPosition", level, true, null, new Vector3(-30, 0, 0));
			Make("PrinciplePosition", level, true, null, new Vector3(5, 0, 5));
		}

		foreach (string tag in new[] { "book", "coin", "choco", "soda", "Deten", "Prin", "door", "DoorCollider" })
			new GameObject(tag == "Prin" ? "Principal" : char.ToUpper(tag[0]) + tag.Substring(1)) { tag = tag }.AddComponent<BoxCollider>();
		GameObject.Find("Door").AddComponent<Animator>();
		ui.Principle = GameObject.Find("Principal");
		ui.DetenPrinciple = Make("DetentionPrincipal", null, false);
		ui.DedectionDoor = new GameObject("DetentionDoor");
		ui.DedectionDoor.AddComponent<BoxCollider>().isTrigger = true;

		// Each sound is a plain object found by name. Tests count their "sound:" lines.
		foreach (string sound in new[] { "WelcomeSound", "Price", "DoorOpen", "DoorClose", "norunning", "DFU", "Gameover", "GameComp", "firstD", "secD", "city" })
			new GameObject(sound).AddComponent<AudioSource>();
		GameObject rightAnswers = new GameObject("BaldiRightAnswers");
		Children(rightAnswers, "BaldiRightAnswer", 5).ForEach(voice => voice.AddComponent<AudioSource>());

		GameObject canvas = new GameObject("Canvas");
		ui.CollectedBooks = Make("CollectedBooks", canvas).AddComponent<Text>();
		ui.btn_pause = Make("btn_pause", canvas);
		ui.dia_pause = Make("dia_pause", canvas, false);
		ui.dia_success = Make("dia_success", canvas, false);
		ui.dia_failed = Make("dia_failed", canvas, false);
		Children(ui.dia_failed, "FailedPicture", 5);
		ui.items = Make("items", canvas);
		foreach (string item in new[] { "Coin", "Choco", "Soda" })
			Make(item + "Item", ui.items, false);
		ui.DetenScreen = Make("DetenScreen", canvas, false);
		ui.DedectionTimeText = Make("DedectionTimeText", ui.DetenScreen).AddComponent<Text>();

		ui.ProblemPanel = Make("ProblemPanel", canvas, false);
		GameObject faces = Make("BaldiFaces", ui.ProblemPanel);
		Children(faces, "BaldiFace", 3);
		ui.baldiAngry = Make("baldiAngry", faces, false);
		ui.baldiNormal = Make("baldiNormal", faces, false);
		ui.baldiTalk = Make("baldiTalk", faces, false);
		ui.Problems = Make("Problems", ui.ProblemPanel);
		Children(ui.Problems, "Problem", 1);
		// Problem0 from Children has no Text. Problem1 to Problem31 each read digit, sign, digit,
		// with the second digit from 1 to 9. For example, i = 1 gives "3-2", i = 2 gives "6*3", i
		// = 4 gives "2+5".
		for (int i = 1; i <= 31; i++)
			Problem(ui.Problems, "Problem" + i, (i * 3 % 10).ToString() + "+-*/"[i % 4] + (i % 9 + 1));
		ui.WrongQuestionText = Make("WrongQuestionText", ui.ProblemPanel);
		Children(ui.WrongQuestionText, "WrongQuestion", 1);
		Problem(ui.WrongQuestionText, "WrongQuestion1", "7+8");
		Problem(ui.WrongQuestionText, "WrongQuestion2", "9*6");
		ui.WrongAnswersText = Make("WrongAnswersText", ui.ProblemPanel);
		Children(ui.WrongAnswersText, "WrongAnswer", 3);
		ui.CheckMarks = Make("CheckMarks", ui.ProblemPanel);
		Children(ui.CheckMarks, "CheckMark", 3);
		ui.WrongCheckMarks = Make("WrongCheckMarks", ui.ProblemPanel);
		Children(ui.WrongCheckMarks, "WrongCheckMark", 3);
		ui.inputf = Make("inputf", ui.ProblemPanel).AddComponent<InputField>();
	}

	static GameObject Make(string name, GameObject parent, bool active = true, string tag = null, Vector3 position = default(Vector3))
	{
		GameObject made = new GameObject(name);
		// Parented first, so the position set next is a world position.
		made.transform.SetParent(parent == null ? null : parent.transform);
		made.transform.position = position;
		made.SetActive(active);
		if (tag != null)
			made.tag = tag;
		return made;
	}

	/// <summary>Adds count inactive children named name0, name1, … that the scripts show by index.</summary>
	static List<GameObject> Children(GameObject parent, string name, int count)
	{
		List<GameObject> made = new List<GameObject>();
		for (int i = 0; i < count; i++)
			made.Add(Make(name + parent.transform.childCount, parent, false));
		return made;
	}

	static void Problem(GameObject parent, string name, string text)
	{
		Make(name, parent, false).AddComponent<Text>().text = text;
	}
}
