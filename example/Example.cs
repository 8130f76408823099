// Console example that does the engine's part for the game. It builds the level "Main" from the objects the
// scripts ask for (there is no scene file, and the art is blank objects), runs its frames,
// feeds the mouse and keys from typed commands and prints, after each, what the cameras see.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Example
{
	/// <summary>
	/// Seconds that each frame advances. "wait S" runs frames while the count is below S / step, so
	/// "wait 2" gives about 60 frames and "wait 0" gives none.
	/// </summary>
	const float step = 1f / 30;
	const string commands = "commands: click X Y, move X Y, scroll N, wait S, esc";

	public static void Main ()
	{
		Run(System.Console.In, System.Console.Out);
	}

	/// <summary>
	/// Prints the command list and the first screen, then runs each typed line and prints the
	/// screen again. The loop ends when input runs out or when a script calls Application.Quit,
	/// which clears isPlaying; lines after that are never read.
	/// </summary>
	public static void Run (TextReader input, TextWriter output)
	{
		output.WriteLine(commands);
		Begin();
		output.WriteLine(PrintScreen());
		string line;
		while (Application.isPlaying && (line = input.ReadLine()) != null)
		{
			Command(line);
			output.WriteLine(PrintScreen());
		}
	}

	// What the title screen's Play button does
	public static void Begin ()
	{
		// Turned back on so that Run can loop after an earlier quit. The builder is registered
		// before the frame below, because Application.Frame looks a level up by name when it loads
		// it at the frame's end. The load clears the scene, title object included, so the level's
		// scripts get Start only in the next frame.
		Application.isPlaying = true;
		Application.levels["Main"] = BuildMain;
		new GameObject("Title").AddComponent<LoadLevel>().LoadGame();
		Frame(Input.mousePosition);
	}

	public static void Command (string line)
	{
		string[] words = line.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		// Every word after the first is parsed as a float in the invariant culture, so "1.5" reads
		// the same everywhere. A word that is not a number throws here, before the switch, and a
		// missing number throws when n is indexed. An empty line gives null, which falls to
		// default.
		float[] n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
		switch (words.FirstOrDefault())
		{
			case "click":
				// A click takes two frames at the same point: the button is pressed in the first
				// and released in the second.
				Frame(new Vector3(n[0], n[1], 0), down: true);
				Frame(new Vector3(n[0], n[1], 0), up: true);
				break;
			case "move":
				Frame(new Vector3(n[0], n[1], 0));
				break;
			case "scroll":
				// Scrolling and waiting keep the mouse where the last command left it.
				Frame(Input.mousePosition, scroll: n[0]);
				break;
			case "wait":
				for (int i = 0; i < n[0] / step; i++)
					Frame(Input.mousePosition);
				break;
			case "esc":
				Frame(Input.mousePosition, esc: true);
				break;
			default:
				System.Console.WriteLine(commands);
				break;
		}
	}

	public static void Frame (Vector3 mouse, bool down = false, bool up = false, float scroll = 0, bool esc = false)
	{
		// Every input is set anew for each frame, so down, up, escape and scroll last one frame
		// only unless passed again.
		Input.mousePosition = mouse;
		Input.mouseDown = down;
		Input.mouseUp = up;
		Input.mouseScrollDelta = new Vector2(0, scroll);
		Input.escapeDown = esc;
		Application.Frame(step);
	}

	// Each text and sprite that a camera sees: its screen position, then its text or colour
	static string PrintScreen ()
	{
		// Lists each camera pivot's turn and zoom and each HUD's tilt, then every active text and
		// sprite that some camera sees. With orthographic size 5 and a 600-pixel screen, a unit is
		// 60 pixels: a text at (1, 2, 0) seen from (0, 0, -10) lands at (460, 420) with z 10. A
		// positive z means the shape is in front of the camera.
		Camera[] cameras = Object.FindObjectsOfType<Camera>();
		string turns = string.Join(", ", Object.FindObjectsOfType<CameraMove>().Select(c => string.Format(CultureInfo.InvariantCulture, "camera turned {0:0.#}, at z {1:0.#}", c.transform.localEulerAngles.y, c.mainCamera.transform.localPosition.z))
			.Concat(Object.FindObjectsOfType<HUDMove>().Select(h => string.Format(CultureInfo.InvariantCulture, "HUD tilted ({0:0.#}, {1:0.#})", h.transform.localEulerAngles.x, h.transform.localEulerAngles.y))));
		List<KeyValuePair<Vector3, string>> shown = new List<KeyValuePair<Vector3, string>>();
		foreach (MonoBehaviour shape in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b is tk2dTextMesh || b is tk2dSprite))
		{
			foreach (Camera camera in cameras)
			{
				Vector3 p = camera.WorldToScreenPoint(shape.transform.position);
				if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
				{
					tk2dTextMesh text = shape as tk2dTextMesh;
					shown.Add(new KeyValuePair<Vector3, string>(p, text != null ? text.text.Replace(System.Environment.NewLine, " / ") : ((tk2dSprite)shape).color.ToString()));
					// A shape is listed once, under the first camera that sees it.
					break;
				}
			}
		}
		// Sorted top to bottom, then left to right, with positions rounded to whole pixels.
		return turns + System.Environment.NewLine + string.Join(System.Environment.NewLine, shown.OrderBy(s => -s.Key.y).ThenBy(s => s.Key.x).Select(s => string.Format(CultureInfo.InvariantCulture, "({0:0}, {1:0}) {2}", s.Key.x, s.Key.y, s.Value))) + System.Environment.NewLine;
	}

	static GameObject Make (string name, GameObject parent, float x, float y, float z = 0)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent == null ? null : parent.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	static tk2dTextMesh Text (GameObject parent, string text, float x, float y)
	{
		tk2dTextMesh mesh = Make(text, parent, x, y).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>
	/// Makes a clickable label: it is tagged MenuButton and given a 2 by 1 box for the ray to hit
	/// and a GenericButton. The component T, which does the button's work, is added last and
	/// returned.
	/// </summary>
	static T Button<T> (GameObject parent, string label, float x, float y) where T : Component, new()
	{
		GameObject button = Text(parent, label, x, y).gameObject;
		button.tag = "MenuButton";
		button.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
		button.AddComponent<GenericButton>();
		return button.AddComponent<T>();
	}

	// The level "Main": the house with its characters, the main camera, and the HUD far beside it
	static void BuildMain ()
	{
		GameController game = new GameObject("GameController").AddComponent<GameController>();
		// The pivot turns and zooms the main camera, which starts at local z -10, the minZoom end.
		CameraMove pivot = Make("CameraPivot", null, 0, 0).AddComponent<CameraMove>();
		pivot.minZoom = new Vector3(0, 0, -10);
		pivot.maxZoom = new Vector3(0, 0, -5);
		pivot.cameraMoveSpeed = 30;
		pivot.mainCamera = game.mainCamera = Make("Main Camera", pivot.gameObject, 0, 0, -10).AddComponent<Camera>();

		// The room covers every place where a HUD button stands; above it is the sky
		Make("Room", null, 0, -1.5f, 5).AddComponent<BoxCollider>().size = new Vector3(14, 7, 1);
		string[] names = { "Alice", "Bob", "Carol", "Dave", "Eve" };
		string[] ages = { "34", "52", "27", "45", "61" };
		string[] jobs = { "Cook", "Butler", "Gardener", "Doctor", "Driver" };
		for (int i = 0; i < names.Length; i++)
		{
			// The characters stand at x -4, -2, 0, 2 and 4, each in a box reaching from y -1.5 to
			// 1.5. characterID is the character's index in names.
			GameObject person = Make(names[i], null, 2 * i - 4, 0);
			person.tag = "Player";
			person.AddComponent<BoxCollider>().size = new Vector3(1, 3, 1);
			Character character = person.AddComponent<Character>();
			character.characterName = names[i];
			character.characterAge = ages[i];
			character.characterJob = jobs[i];
			character.characterID = i;
			character.questions = new[]
			{
				new Character.Question { questionDescription = "Where were you?", questionType = Character.Question.QuestionTypes.WHERE },
				new Character.Question { questionDescription = "Who did you see?", questionType = Character.Question.QuestionTypes.SEE }
			};
			// Three idle states, Idle0 to Idle2.
			person.AddComponent<Animation>().states.AddRange(Enumerable.Range(0, 3).Select(j => new AnimationState { name = "Idle" + j }));
			person.AddComponent<RandomIdleAnimator>();
			// The name label stands one unit above its character and faces the main camera.
			Text(person, names[i], 0, 1).gameObject.AddComponent<LookAtCamera>().mainCamera = game.mainCamera;
		}
		// The selection marker starts hidden; GameController moves it through its transform.
		GameObject marker = Make("Selected", null, 0, 0);
		marker.AddComponent<SelectedAnimation>();
		marker.AddComponent<tk2dSprite>();
		marker.SetActive(false);
		game.selectedObject = marker.transform;

		// The HUD sits 10 units in front of its own camera at x 100. The main camera sees about
		// 6.7 units either side of its centre, so it never shows the HUD. A HUD button at local
		// (5.5, -2) appears on the HUD camera at (730, 180).
		GameObject hud = Make("HUD", Make("tk2dCamera", null, 100, 0, -10), 0, 0, 10);
		hud.transform.parent.gameObject.AddComponent<Camera>();
		hud.AddComponent<HUDMove>().movementXSpeed = 10;
		hud.GetComponent<HUDMove>().movementYSpeed = 5;
		// A title line that fades over 3 seconds.
		Text(hud, "Find the liar", 0, 4.5f).gameObject.AddComponent<FadeOutText>().fadeOutTime = 3;

		game.gameplayMenu = Make("GameplayMenu", hud, 0, 0);
		game.characterInfo = Text(game.gameplayMenu, "", -6, 4);
		// One HUD model per character, in the order of names, so characterID picks the one to
		// show.
		game.characterModelsHUD = names.Select(n => Make(n + "HUD", game.gameplayMenu, -6, 2.5f)).ToArray();
		Button<ButtonSuspect>(game.gameplayMenu, "Suspect", 5.5f, -2).gameController = game;

		// The question and answer menus are children of the gameplay menu, so hiding that menu
		// hides them too.
		game.questionMenu = Make("QuestionMenu", game.gameplayMenu, 0, 0).AddComponent<RotateAnimation>();
		game.questionTexts = new tk2dTextMesh[2];
		game.questionCompletes = new tk2dSprite[2];
		for (int i = 0; i < 2; i++)
		{
			// Two question buttons, at y -3.5 and -4.5. Each has its questionID and a Complete
			// sprite beside it for the verdict's colour.
			ButtonSelectQuestion question = Button<ButtonSelectQuestion>(game.questionMenu.gameObject, "", -4, -3.5f - i);
			question.gameController = game;
			question.questionID = i;
			game.questionTexts[i] = question.GetComponent<tk2dTextMesh>();
			game.questionCompletes[i] = Make("Complete", question.gameObject, -2, 0).AddComponent<tk2dSprite>();
		}

		game.answerMenu = Make("AnswerMenu", game.gameplayMenu, 0, 0).AddComponent<RotateAnimation>();
		game.answerText = Text(game.answerMenu.gameObject, "", 1.5f, -2.5f);
		ButtonAnswer truth = Button<ButtonAnswer>(game.answerMenu.gameObject, "Truth", 0.5f, -4);
		truth.gameController = game;
		truth.isTruth = true;
		// Only the Truth button sets isTruth; the Lie button leaves it unset.
		Button<ButtonAnswer>(game.answerMenu.gameObject, "Lie", 3, -4).gameController = game;

		game.gameOverMenu = Make("GameOverMenu", hud, 0, 0);
		game.gameOverText = Text(game.gameOverMenu, "", 0, 2.5f);
		Button<ButtonRestart>(game.gameOverMenu, "Restart", 0, -3);

		// All menus start hidden. FindObjectsOfType skips inactive hierarchies, so their scripts
		// get neither Start nor Update until a menu is shown.
		game.gameplayMenu.SetActive(false);
		game.questionMenu.gameObject.SetActive(false);
		game.answerMenu.gameObject.SetActive(false);
		game.gameOverMenu.SetActive(false);
	}
}
