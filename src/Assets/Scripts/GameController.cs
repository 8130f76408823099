/*
 * Runs the deduction game. Start picks one character as the liar and generates everyone's rooms,
 * links and blame targets. Update turns mouse clicks into character selection by raycast.
 * GoToQuestion and GoToAnswer swap the two menus and build answers from the generated data.
 * currentSelectedCharacter and currentQuestion are shared with the button scripts, which set them
 * and call back in, and SuspectCharacter ends the game.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameController : MonoBehaviour 
{
	/// <summary>
	/// GAMEOVER matches neither click branch in Update, so once it is set, clicks no longer change
	/// the selection.
	/// </summary>
	public enum GameStates { QUESTION, ANSWER, NOSELECTED, GAMEOVER};
	public GameStates currentGameState = GameStates.NOSELECTED;
	public Camera mainCamera;
	public Transform selectedObject;

	public GameObject gameplayMenu;
	public RotateAnimation questionMenu;
	public RotateAnimation answerMenu;
	public GameObject gameOverMenu;

	public tk2dTextMesh characterInfo;

	public tk2dTextMesh[] questionTexts;
	public tk2dSprite[] questionCompletes;

	public tk2dTextMesh answerText;

	public GameObject[] characterModelsHUD;

	public tk2dTextMesh gameOverText;

	[HideInInspector]
	public Character currentSelectedCharacter;
	[HideInInspector]
	public int currentQuestion;

	// Use this for initialization
	void Start () 
	{
		SetupInitalCharacters();
	}

	/// <summary>
	/// Copies the array, removes current and the liar, then picks uniformly from the rest. At least
	/// one other non-liar must remain, or the index is out of range.
	/// </summary>
	Character randomCharacterExcludingLier(Character[] allCharacters, Character current)
	{
		List<Character> copyList = new List<Character>();
		copyList.AddRange(allCharacters);
		copyList.Remove(current);
		copyList.Remove(GetLier());
		Character returnCharacter = copyList[Random.Range(0, copyList.Count)];

		return returnCharacter;
	}

	Character randomCharacterExcluding(Character[] allCharacters, Character current)
	{
		List<Character> copyList = new List<Character>();
		copyList.AddRange(allCharacters);
		copyList.Remove(current);
		Character returnCharacter = copyList[Random.Range(0, copyList.Count)];
		
		return returnCharacter;
	}

	/// <summary>
	/// Pairs non-liars into shared rooms. Each pass takes the first remaining character and a
	/// random partner, links them both ways, gives both one random room and drops both from the
	/// list. For example, four non-liars form two pairs in two passes. With an odd count, the last
	/// character draws its partner from all characters instead. That partner is already placed, so
	/// the last character joins that room.
	/// </summary>
	void SetupInitalCharacters()
	{
		Character[] allCharacters = FindObjectsOfType<Character>();

		//Select Lier
		int lierID = Random.Range(0, allCharacters.Length);
		allCharacters[lierID].isCharacterLier = true;

		List<Character> copyList = new List<Character>();
		copyList.AddRange(allCharacters);

		copyList.Remove(GetLier());
		string[] possibleRooms = { "Living Room", "Kitchen", "Dining Room", "Bedroom", "Bathroom", "Garage", "Garden" };

		int loopCount = 0;
		while (copyList.Count > 0)
		{
			int randomID = 0;

			// Caps the loop at one more pass than there are characters, so it ends even if the
			// list stops shrinking.
			if (loopCount > allCharacters.Length)
			{
				print ("Broke Out");
					break;
			}
			loopCount++;
				
			Character someOtherCharacter = randomCharacterExcludingLier(copyList.Count > 1 ? copyList.ToArray() : allCharacters, copyList[randomID]);

			// A lone last character takes its partner's room, so both sides of the new link name
			// the same room.
			string randomRoom = copyList.Count > 1 ? possibleRooms[Random.Range(0, possibleRooms.Length)] : someOtherCharacter.roomName;
			
			if (!copyList[randomID].isCharacterLier)
			{
				copyList[randomID].characterLinks.Add(someOtherCharacter);
				copyList[randomID].roomName = randomRoom;

				someOtherCharacter.characterLinks.Add(copyList[randomID]);
				someOtherCharacter.roomName = randomRoom;

				copyList.Remove(someOtherCharacter);
				// Removing the partner first keeps the current character at index 0, because the
				// partner was excluded from being it.
				copyList.Remove(copyList[randomID]);
			}
		}

		Character lastCharacter = GetLier();
		// The liar's link is one-way: the chosen character does not list the liar, and the liar's
		// room is drawn on its own.
		lastCharacter.characterLinks.Add(randomCharacterExcludingLier(allCharacters, lastCharacter));
		lastCharacter.roomName = possibleRooms[Random.Range(0, possibleRooms.Length)];

		copyList.Clear();
		copyList.AddRange(allCharacters);

		copyList.Remove(GetLier());
		// This non-liar is the one framed: the liar blames it, and the blame loop hands it to one
		// other character.
		Character randomStartBlame = randomCharacterExcludingLier(allCharacters, lastCharacter);
		int countOneTimes = 0;
		// Characters are handled in array order. The first non-liar whose blame is not already
		// randomStartBlame blames it, and the next non-liars blame the liar until countOneTimes
		// reaches 3. The rest blame a random non-liar other than themselves. For non-liars A, B,
		// C, D this gives A, the framed one; B and C, the liar; D, random.
		for (int i = 0; i < allCharacters.Length; i++)
		{
			//Random Person To Blame
			Character blameCharacter = randomCharacterExcludingLier(allCharacters, allCharacters[i]);
			if (!allCharacters[i].isCharacterLier)
			{
				if (countOneTimes < 1 && allCharacters[i].blameCharacter != randomStartBlame)
				{
					allCharacters[i].blameCharacter = randomStartBlame;
					countOneTimes += 1;
				}
				else if (countOneTimes < 3)
				{
					allCharacters[i].blameCharacter = GetLier();
					countOneTimes += 1;
				}
				else
				{
					allCharacters[i].blameCharacter = blameCharacter;
				}
			}
			else
			{
				allCharacters[i].blameCharacter = randomStartBlame;
			}
		}

		// Overrides what pairing gave the framed character: it now links only to the liar, shares
		// the liar's room and blames the liar. Its former partner still lists it.
		randomStartBlame.characterLinks.Clear();
		randomStartBlame.characterLinks.Add(lastCharacter);
		randomStartBlame.roomName = lastCharacter.roomName;
		randomStartBlame.blameCharacter = lastCharacter;
	}

	/// <summary>
	/// Searches every Character on each call and returns the last flagged one, or null if none is
	/// flagged.
	/// </summary>
	Character GetLier()
	{
		Character lierCharacter = null;
		Character[] allCharacters = FindObjectsOfType<Character>();

		for (int i = 0; i < allCharacters.Length; i++)
		{
			if (allCharacters[i].isCharacterLier)
			{
				lierCharacter = allCharacters[i];
			}
		}

		return lierCharacter;
	}

	public void SuspectCharacter(Character suspectCharacter)
	{
		// Compares characterIDs, so suspectCharacter must be non-null; ButtonSuspect passes
		// currentSelectedCharacter.
		if (GetLier().characterID == suspectCharacter.characterID)
		{
			//Won
			GameOver(true);

		}
		else
		{
			//Lost
			GameOver(false);
		}
	}
	
	/// <summary>
	/// Setting GAMEOVER stops Update's selection handling; the message names the liar either way.
	/// </summary>
	public void GameOver(bool didWin)
	{
		gameplayMenu.SetActive(false);
		gameOverMenu.SetActive(true);
		currentGameState = GameStates.GAMEOVER;
		if (didWin)
		{
			gameOverText.text = "Well Done" + System.Environment.NewLine + System.Environment.NewLine + "You Caught " + GetLier().characterName + "!" + System.Environment.NewLine + System.Environment.NewLine + "You Send this SOB to jail, your revenge is finally servered!";
		}
		else
		{
			gameOverText.text = "You Suck!" + System.Environment.NewLine + System.Environment.NewLine + GetLier().characterName + " Got Away!" + System.Environment.NewLine + System.Environment.NewLine + "Try Again, Then You Might Catch Them";
		}
	}

	////////////////
	//Menu Changes//
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public void GoToAnswer()
	{
		// Activate starts the question menu's swing, and Dectivate holds the answer menu still.
		// The z positions are swapped compared with GoToQuestion.
		questionMenu.Activate();
		answerMenu.Dectivate();
		questionMenu.transform.localEulerAngles = new Vector3(331, 106, 280);
		answerMenu.transform.localEulerAngles = new Vector3(331, 106, 280);
		answerMenu.transform.localPosition = new Vector3(0.045f, 0.325f,0.113f);
		questionMenu.transform.localPosition = new Vector3(0.045f, 0.325f, 0.094f);
		answerMenu.gameObject.SetActive(true);

		Character.Question currentQ = currentSelectedCharacter.questions[currentQuestion];
		switch (currentQ.questionType)
		{
			case Character.Question.QuestionTypes.WHERE:
			string questionAnswer = "I have been in the " + currentSelectedCharacter.roomName + " with ";
			for (int i = 0; i < currentSelectedCharacter.characterLinks.Count; i++)
			{
				questionAnswer += currentSelectedCharacter.characterLinks[i].characterName + ", ";
			}
			// Drops the trailing comma and space: links Bob and Ann give "with Bob, Ann, ", which
			// becomes "with Bob, Ann".
			questionAnswer = questionAnswer.Remove(questionAnswer.Length-2, 2);
			answerText.text = questionAnswer;
			break;

			case Character.Question.QuestionTypes.SEE:
			// Reads blameCharacter, which SetupInitalCharacters assigns to every character.
			answerText.text = "I seen " + currentSelectedCharacter.blameCharacter.characterName + " close to victim";
			//init answer
			break;
		}

		currentGameState = GameStates.ANSWER;
	}

	public void GoToQuestion()
	{
		answerMenu.Activate();
		questionMenu.Dectivate();
		questionMenu.transform.localEulerAngles = new Vector3(331, 106, 280);
		answerMenu.transform.localEulerAngles = new Vector3(331, 106, 280);
		questionMenu.transform.localPosition = new Vector3(0.045f, 0.325f, 0.113f);
		answerMenu.transform.localPosition = new Vector3(0.045f, 0.325f,0.094f);
		questionMenu.gameObject.SetActive(true);
		UpdateQuestions();
		currentGameState = GameStates.QUESTION;
	}

	void UpdateQuestions()
	{
		// questionTexts and questionCompletes need at least as many entries as the character has
		// questions. An UNRESOLVED question hides its marker.
		for (int i = 0; i < currentSelectedCharacter.questions.Length; i++)
		{
			questionTexts[i].text = currentSelectedCharacter.questions[i].questionDescription;

			if (currentSelectedCharacter.questions[i].questionState == Character.Question.QuestionState.TRUTH)
			{
				questionCompletes[i].gameObject.SetActive(true);
				questionCompletes[i].color = Color.green;
			}
			else if (currentSelectedCharacter.questions[i].questionState == Character.Question.QuestionState.LIE)
			{
				questionCompletes[i].gameObject.SetActive(true);
				questionCompletes[i].color = Color.red;
			}
			else
			{
				questionCompletes[i].gameObject.SetActive(false);
			}
		}
	}

	void SetupCharacter(Character character)
	{
		string characterInfoString = string.Empty;
		characterInfoString += "Name : " + character.characterName + System.Environment.NewLine;
		characterInfoString += "Age : " + character.characterAge + System.Environment.NewLine;
		characterInfoString += "Job : " + character.characterJob;

		characterInfo.text = characterInfoString;

		for (int i = 0; i < characterModelsHUD.Length; i++ )
		{
			// characterID is used as an index into characterModelsHUD, so only the matching model
			// is shown.
			if (i == character.characterID)
			{
				characterModelsHUD[i].SetActive(true);
			}
			else 
			{
				characterModelsHUD[i].SetActive(false);
			}
		}
		// Must be set before UpdateQuestions, which reads it.
		currentSelectedCharacter = character;
		UpdateQuestions();
	}

	// Update is called once per frame
	void Update () 
	{
		//Quit Game
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}

		//Input System
		if (Input.GetMouseButtonDown(0))
		{
			if (currentGameState == GameStates.NOSELECTED)
			{
				Ray cameraRay = mainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				// Only colliders tagged Player within 100 units select a character; other hits are
				// ignored.
				if (Physics.Raycast (cameraRay, out hit, 100) && hit.transform.tag == "Player")
				{
					selectedObject.gameObject.SetActive(true);
					gameplayMenu.gameObject.SetActive(true);
					selectedObject.transform.position = hit.transform.position - new Vector3(0, 1, 0);
					SetupCharacter(hit.transform.GetComponent<Character>());
					currentGameState = GameStates.QUESTION;
					currentQuestion = 0;
					// currentQuestion is reset to 0, and GoToQuestion shows the list and sets the
					// state again.
					GoToQuestion();
				}
			}
			else if (currentGameState == GameStates.ANSWER || currentGameState == GameStates.QUESTION)
			{
				Ray cameraRay = mainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				// A click that hits nothing clears the selection and hides the menus; a hit on an
				// untagged collider leaves everything as it is.
				if (!Physics.Raycast (cameraRay, out hit, 100))
				{
					gameplayMenu.gameObject.SetActive(false);
					selectedObject.gameObject.SetActive(false);
					currentSelectedCharacter = null;
					currentGameState = GameStates.NOSELECTED;

				}
				else if (hit.transform.tag == "Player")
				{
					selectedObject.gameObject.SetActive(true);
					gameplayMenu.gameObject.SetActive(true);
					selectedObject.transform.position = hit.transform.position - new Vector3(0, 1, 0);
					SetupCharacter(hit.transform.GetComponent<Character>());
					currentGameState = GameStates.QUESTION;
					currentQuestion = 0;
					GoToQuestion();
				}
			}
		}
	}
}
