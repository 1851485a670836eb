// The start: does Unity's part for the game's scripts. It lays out each scene's objects in code with
// the scripts from src/ and their inspector fields filled, loads the first scene, and turns typed
// lines into what a player does, each followed by one frame. The printed lines are the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	const float FrameTime = 0.02f;

	public static void Main ()
	{
		Open (Console.Out);
		Run (Console.In);
	}

	/// <summary>
	/// A new run: empty PlayerPrefs and the main menu laid out; its scripts start with the first frame.
	/// </summary>
	public static void Open (TextWriter output)
	{
		Engine.Reset (output);
		Engine.scenes = new [] { "MainMenu", "Bus Selection" }.Concat (Enumerable.Range (1, 10).Select (n => "Level" + n)).ToArray ();
		Engine.layout = Layout;
		Engine.Load (0);
	}

	/// <summary>
	/// Script.Method [N] (a control wired to that script, as in Unity even on a hidden object),
	/// key K, tilt X Y, drive V, touch NAME, wait S, look NAME; until quit or the end of input.
	/// </summary>
	public static void Run (TextReader input)
	{
		string line;
		while (!Engine.quit && (line = input.ReadLine ()) != null) {
			string[] word = line.Trim ().Split (' ');
			string rest = string.Join (" ", word.Skip (1));
			try {
				switch (word [0]) {
				case "key":
					Input.keyDown = Enum.Parse<KeyCode> (rest);
					break;
				case "tilt":
					Input.acceleration = new Vector3 (Number (word [1]), Number (word [2]), 0);
					break;
				case "drive":
					Object.FindObjectOfType<VehicleController> ().speed = Number (rest);
					break;
				case "touch":
					Engine.Send (GameObject.Find (rest).GetComponent<MonoBehaviour> (), "OnTriggerEnter", GameObject.Find ("CAR").GetComponent<Collider> ());
					break;
				case "wait":
					for (int i = 1; i < Math.Round (Number (rest) / FrameTime) && !Engine.quit; i++)
						Engine.Frame (FrameTime);
					break;
				case "look":
					Transform seen = GameObject.Find (rest).transform;
					Engine.Out.WriteLine (rest + " at " + seen.position + " angles " + seen.localEulerAngles);
					break;
				default:
					string[] call = word [0].Split ('.');
					var script = (Component) Object.FindObjectOfType (typeof (GamePlayScript).Assembly.GetType (call [0]), true);
					Engine.Send (script, call [1], word.Skip (1).Select (n => (object) int.Parse (n)).ToArray ());
					break;
				}
			} catch (Exception e) {
				Engine.Out.WriteLine ("can't do \"" + line + "\": " + e.Message);
			}
			Engine.Frame (FrameTime);
			Input.keyDown = KeyCode.None;
		}
	}

	static float Number (string text)
	{
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var made = new GameObject (name);
		made.transform.parent = parent?.transform;
		made.SetActive (active);
		return made;
	}

	/// <summary>
	/// The scenes in build order: main menu, level selection, then ten levels of one layout.
	/// </summary>
	static void Layout (int scene)
	{
		Make ("Ads").AddComponent<GoogleMobileAdsDemoScript> ();
		if (scene == 0) {
			var menu = Make ("MainMenu");
			menu.AddComponent<SoomlaIAPScript> ();
			var script = menu.AddComponent<MainMenuScript> ();
			script.rateDialogue = Make ("RateDialog", null, false);
			script.exitDialogue = Make ("ExitDialog", null, false);
		} else if (scene == 1) {
			var selection = Make ("LevelSelection").AddComponent<LevelSelectionScript> ();
			var levels = Make ("LEVELS");
			selection.locks = new GameObject [10];
			for (int i = 1; i <= 10; i++) {
				var entry = Make ("LevelButton" + i, levels);
				selection.locks [i - 1] = Make ("Lock" + i, entry);
				var stars = Make ("Stars" + i, entry);
				for (int star = 1; star <= 3; star++)
					Make ("Level" + i + "Star" + star, stars).AddComponent<Image> ().enabled = false;
			}
			Make ("Loading").AddComponent<Image> ().enabled = false;
		} else
			LayoutLevel ();
	}

	static void LayoutLevel ()
	{
		var game = Make ("GamePlay").AddComponent<GamePlayScript> ();
		game.timetext = Make ("TimeText").AddComponent<Text> ();
		game.totalTime = 90;
		game.PlaneButton = Make ("FlyButton", null, false);
		game.GameButtons = new [] { game.PlaneButton, Make ("CarBtn", null, false) };
		game.carControls = Make ("CarControls");
		foreach (string name in new [] { "STEER", "Left", "Right", "Custom D-Pad-like Joystick" })
			Make (name, game.carControls);
		game.PlaneControls = Make ("PlaneControls", null, false);
		game.GameCompleteDialogue = Make ("CompleteDialog", null, false);
		game.GameFailDialogue = Make ("FailDialog", null, false);
		game.ObjectiveDialogue = Make ("ObjectiveDialog");
		game.ObjectiveDialogue.AddComponent<ObjectiveDialogScript> ();
		game.PauseDialogue = Make ("PauseDialog");
		game.PauseDialogue.AddComponent<PauseMenuScript> ();
		foreach (string name in new [] { "buttonCheck", "steerCheck", "joyStickCheck" })
			Make (name, game.PauseDialogue);
		game.AccelerometerDialogue = Make ("AccelerometerDialog", null, false);
		game.com = new [] { Make ("Com1"), Make ("Com2") };
		game.reward = Make ("Reward").AddComponent<Text> ();
		Make ("LevelText").AddComponent<Text> ();
		Make ("LevelCompleteSound").AddComponent<AudioSource> ();
		Make ("MainmenuSOund").AddComponent<AudioSource> ();

		var car = Make ("CAR");
		car.tag = "Player";
		car.AddComponent<Rigidbody> ();
		car.AddComponent<Collider> ();
		car.AddComponent<VehicleController> ();
		var flight = car.AddComponent<MoveCarScript> ();
		flight.enabled = false;
		flight.AccelerometerDialogue = game.AccelerometerDialogue;
		flight.smoothSpeedFactor = 5;
		Make ("Body", car);
		car.AddComponent<VehicleNitro> ().nitro = Make ("NitroFlames", car, false);
		foreach (string group in new [] { "Wings", "BackLights" }) {
			var parent = Make (group, car);
			Make (group + "1", parent, false);
			Make (group + "2", parent, false);
		}
		Make ("VehicleManager").AddComponent<VehicleStandardInput> ();
		Make ("Ring1").AddComponent<RingsControlScript> ();
		Make ("Ring2").AddComponent<RingsControlScript> ();
		Make ("Coin1").AddComponent<CoinHandlerScript> ();
		Make ("Coin2").AddComponent<CoinHandlerScript> ();
		Make ("Health").AddComponent<HealthHnadler> ();
	}
}
