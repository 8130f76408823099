/*
 * Plays the game through Example and checks what the scripts do. The constructor, run fresh for
 * each test, calls Begin and then a "move 400 300" frame, so the level Main is built and its
 * scripts have started with the mouse at the screen's centre. Each test then drives the game with
 * typed commands, or with raw frames, and reads the GameController, the characters and the menus.
 * Clicks aim at a target's screen point: the HUD camera is used for objects tagged MenuButton and
 * the main camera for all others. The engine's state is static, so each rebuild replaces the scene
 * that the previous test left.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Tests of what the game does, through the level "Main" as the example builds it and with the commands a player types
public class GameTests
{
	static readonly string newLine = System.Environment.NewLine;
	GameController game;

	public GameTests ()
	{
		NewGame();
	}

	void NewGame ()
	{
		Example.Begin();
		// Main is built at the end of Begin's frame, so its scripts only get Start in this frame;
		// 400 300 is the screen's centre.
		Example.Command("move 400 300");
		game = All<GameController>().Single();
	}

	static T[] All<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType<T>();
	}

	static Vector3 ScreenPoint (Component target)
	{
		// The HUD camera is found by the name that Example gives to its object.
		Camera camera = target.tag == "MenuButton" ? GameObject.Find("tk2dCamera").GetComponent<Camera>() : All<GameController>().Single().mainCamera;
		return camera.WorldToScreenPoint(target.transform.position);
	}

	static void Click (Component target)
	{
		Vector3 point = ScreenPoint(target);
		// Formatted in the invariant culture, so Command's invariant parse reads the numbers back.
		Example.Command(System.FormattableString.Invariant($"click {point.x} {point.y}"));
	}

	static ButtonSelectQuestion Question (int id)
	{
		return All<ButtonSelectQuestion>().Single(b => b.questionID == id);
	}

	static ButtonAnswer Answer (bool isTruth)
	{
		return All<ButtonAnswer>().Single(b => b.isTruth == isTruth);
	}

	// The mystery is random: check it over several new games, every other one with four characters,
	// where the one left over after pairing joins a pair
	[Fact]
	public void StartMakesOneLiarPairsTheOthersAndStartsTheBlameInTheLiarsRoom ()
	{
		// Odd rounds destroy a character before the level's first frame, so Start sees four
		// characters; round % 5 runs through 1, 3, 0, 2, 4, so every index gets its turn.
		for (int round = 0; round < 20; round++)
		{
			Example.Begin();
			if (round % 2 == 1)
				UnityEngine.Object.Destroy(All<Character>()[round % 5].gameObject);
			Example.Command("move 400 300");
			Character[] all = All<Character>();
			Character liar = all.Single(c => c.isCharacterLier);
			Character startBlame = liar.blameCharacter;
			// The liar and the character it blames form a pair: they share a room and blame each
			// other, and the blamed one links only to the liar.
			Assert.Equal(new[] { liar }, startBlame.characterLinks);
			Assert.Equal(liar.roomName, startBlame.roomName);
			Assert.Same(liar, startBlame.blameCharacter);
			foreach (Character character in all)
			{
				Assert.NotSame(character, character.blameCharacter);
				Assert.NotNull(character.roomName);
				Assert.NotEmpty(character.characterLinks);
				Character partner = character.characterLinks[0];
				// Everyone outside that pair shares a room with its first link. With five
				// characters those links are one to one.
				if (character != liar && character != startBlame && partner != startBlame)
				{
					if (all.Length == 5)
						Assert.Same(character, partner.characterLinks.Single());
					Assert.Contains(character, partner.characterLinks);
					Assert.Equal(character.roomName, partner.roomName);
				}
			}
		}
	}

	[Fact]
	public void ClickingACharacterSelectsItAndClickingTheSkyDeselects ()
	{
		// Screen point (400, 100) is world y -3.33 for the main camera, which falls on the room's
		// box. Nothing is selected, so the gameplay menu stays hidden.
		Example.Command("click 400 100");
		Assert.False(game.gameplayMenu.activeSelf);
		Character[] all = All<Character>();
		Click(all[1]);
		Assert.Equal("Name : " + all[1].characterName + newLine + "Age : " + all[1].characterAge + newLine + "Job : " + all[1].characterJob, game.characterInfo.text);
		Assert.Equal(game.characterModelsHUD.Select((m, i) => i == all[1].characterID), game.characterModelsHUD.Select(m => m.activeSelf));
		Assert.Equal(all[1].questions.Select(q => q.questionDescription), game.questionTexts.Select(t => t.text));
		// The selection marker sits one unit below the selected character.
		Assert.Equal(all[1].transform.position - new Vector3(0, 1, 0), game.selectedObject.position);
		Click(all[3]);
		Assert.Same(all[3], game.currentSelectedCharacter);
		Assert.Equal(all[3].transform.position - new Vector3(0, 1, 0), game.selectedObject.position);
		// Screen point (400, 500) is world y 3.33, above the room's top at 2 and above the
		// characters' boxes at 1.5, so the ray hits nothing and the selection is cleared.
		Example.Command("click 400 500");
		Assert.False(game.gameplayMenu.activeSelf);
		Assert.Null(game.currentSelectedCharacter);
	}

	[Fact]
	public void AskingAQuestionAnswersWhereTheCharacterWasOrWhomItSaw ()
	{
		Character character = All<Character>()[0];
		Click(character);
		Click(Question(0));
		// Question 0 answers with the room and every linked name; question 1 answers with the
		// blamed character.
		Assert.Equal("I have been in the " + character.roomName + " with " + string.Join(", ", character.characterLinks.Select(c => c.characterName)), game.answerText.text);
		Click(Question(1));
		Assert.Equal("I seen " + character.blameCharacter.characterName + " close to victim", game.answerText.text);
	}

	[Fact]
	public void JudgingAnAnswerMarksItsQuestionGreenOrRed ()
	{
		Click(All<Character>()[0]);
		Click(Question(0));
		Click(Answer(true));
		// Judging an answer returns the game to QUESTION, and only the judged question's Complete
		// sprite is shown.
		Assert.Equal(GameController.GameStates.QUESTION, game.currentGameState);
		Assert.Equal(Color.green, game.questionCompletes[0].color);
		Assert.False(game.questionCompletes[1].gameObject.activeSelf);
		Click(Question(0));
		Click(Answer(false));
		Assert.Equal(Color.red, game.questionCompletes[0].color);
		Assert.True(game.questionCompletes[0].gameObject.activeSelf);
	}

	[Fact]
	public void AccusingTheLiarWinsAndAccusingAnyoneElseLoses ()
	{
		Character liar = All<Character>().Single(c => c.isCharacterLier);
		Click(liar);
		Click(All<ButtonSuspect>().Single());
		// StartsWith, so any text that follows the verdict does not matter.
		Assert.StartsWith("Well Done" + newLine + newLine + "You Caught " + liar.characterName + "!", game.gameOverText.text);
		// Once the game is over, clicking a character no longer opens the gameplay menu.
		Click(liar);
		Assert.False(game.gameplayMenu.activeSelf);

		NewGame();
		liar = All<Character>().Single(c => c.isCharacterLier);
		Click(All<Character>().First(c => c != liar));
		Click(All<ButtonSuspect>().Single());
		Assert.StartsWith("You Suck!" + newLine + newLine + liar.characterName + " Got Away!", game.gameOverText.text);
	}

	[Fact]
	public void RestartLoadsANewMystery ()
	{
		Character[] old = All<Character>();
		Click(old[0]);
		Click(All<ButtonSuspect>().Single());
		// Restart's load happens at the end of the click's release frame; the move frame then
		// starts the new level's scripts. The characters are new objects, so none of them equals
		// an old one.
		Click(All<ButtonRestart>().Single());
		Example.Command("move 400 300");
		Character[] now = All<Character>();
		Assert.Equal(old.Length, now.Length);
		Assert.Empty(now.Intersect(old));
		Assert.Single(now, c => c.isCharacterLier);
	}

	[Fact]
	public void EscapeEndsTheLoop ()
	{
		float start = Time.time;
		// Escape quits within its own frame, so Run stops before it reads "wait 5" and only about
		// one 1/30 s frame passes.
		Example.Run(new StringReader("esc" + newLine + "wait 5" + newLine), new StringWriter());
		Assert.False(Application.isPlaying);
		Assert.True(Time.time - start < 1);
	}

	[Fact]
	public void CameraTurnsAtTheEdgesFromTwoSecondsOnAndZoomsWithinItsLimits ()
	{
		CameraMove pivot = All<CameraMove>().Single();
		// At x 10 the mouse is at the left edge, but the camera has not turned before the wait;
		// after "wait 2" it has. At the right edge it turns back.
		Example.Command("move 10 300");
		Example.Command("scroll 10");
		Assert.Equal(0, pivot.transform.localEulerAngles.y);
		Assert.Equal(pivot.minZoom, pivot.mainCamera.transform.localPosition);
		Example.Command("wait 2");
		float left = pivot.transform.localEulerAngles.y;
		Assert.True(left > 0);
		Example.Command("move 790 300");
		Assert.True(pivot.transform.localEulerAngles.y < left);
		// Scrolling moves the camera between minZoom and maxZoom and stops at either end; -10 from
		// maxZoom lands halfway.
		Example.Command("scroll 100");
		Assert.Equal(pivot.maxZoom, pivot.mainCamera.transform.localPosition);
		Example.Command("scroll -10");
		Assert.Equal(Vector3.Lerp(pivot.minZoom, pivot.maxZoom, 0.5f), pivot.mainCamera.transform.localPosition);
		Example.Command("scroll -100");
		Assert.Equal(pivot.minZoom, pivot.mainCamera.transform.localPosition);
	}

	[Fact]
	public void HudTiltsWithTheMouse ()
	{
		HUDMove hud = All<HUDMove>().Single();
		// (800, 0) is the bottom-right corner, which gives the full tilt: (10, -5, 0) with the
		// speeds set in BuildMain.
		Example.Command("move 800 0");
		Assert.Equal(new Vector3(hud.movementXSpeed, -hud.movementYSpeed, 0), hud.transform.localEulerAngles);
	}

	[Fact]
	public void IdlesPlayLabelsFaceTheCameraTextFadesAndMenusSwingToTheirMaxAngle ()
	{
		tk2dTextMesh fading = All<FadeOutText>().Single().GetComponent<tk2dTextMesh>();
		Example.Command("wait 1");
		// After 1 s of the title's 3 s fade, its alpha is partly gone.
		Assert.InRange(fading.color.a, 0.1f, 0.9f);
		LookAtCamera label = All<LookAtCamera>()[0];
		// The label's forward points straight away from the camera.
		Assert.Equal(-(label.mainCamera.transform.position - label.transform.position).normalized, label.transform.forward);

		Click(All<Character>()[0]);
		Click(Question(0));
		// 25 s gives every swing and fade time to end; by then the faded title is no longer found.
		Example.Command("wait 25");
		RotateAnimation swung = game.questionMenu;
		Assert.InRange(swung.transform.localEulerAngles.z, 280 + swung.maxAngle, 280 + swung.maxAngle + 0.1f);
		Assert.Equal(280, game.answerMenu.transform.localEulerAngles.z);
		Assert.Empty(All<FadeOutText>());
		foreach (Animation animation in All<Animation>())
		{
			// Every idle state runs at speed 0.2, and exactly one of Idle0 to Idle2 is playing.
			Assert.All(animation.states, s => Assert.Equal(0.2f, s.speed));
			Assert.Matches("^Idle[0-2]$", animation.states.Single(s => s.enabled).name);
		}
	}

	[Fact]
	public void AButtonReleasedWithoutBeingPressedOnItselfDoesNothing ()
	{
		Character character = All<Character>()[0];
		Click(character);
		Click(Question(0));
		// The press is on Lie and the release on Truth. Neither button counts it as a click, so
		// the question stays unresolved and the game stays in ANSWER.
		Example.Frame(ScreenPoint(Answer(false)), down: true);
		Example.Frame(ScreenPoint(Answer(true)), up: true);
		Assert.Equal(Character.Question.QuestionState.UNRESOLVED, character.questions[0].questionState);
		Assert.Equal(GameController.GameStates.ANSWER, game.currentGameState);
	}
}
