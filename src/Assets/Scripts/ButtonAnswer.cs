/*
 * Marks the selected character's current question TRUTH or LIE, as isTruth chooses, when the
 * attached GenericButton is released.
 */
using UnityEngine;

public class ButtonAnswer : MonoBehaviour 
{
	public GameController gameController;
	public bool isTruth;

	// Use this for initialization
	void Start ()
	{
		GetComponent<GenericButton>().releaseHandler += SelectAnswer;
	}

	void SelectAnswer (object sender, System.EventArgs e)
	{
		//Check if exists
		if (gameController.currentSelectedCharacter != null)
		{ 
			if (isTruth)
			{
				gameController.currentSelectedCharacter.questions[gameController.currentQuestion].questionState = Character.Question.QuestionState.TRUTH;
			}
			else
			{
				gameController.currentSelectedCharacter.questions[gameController.currentQuestion].questionState = Character.Question.QuestionState.LIE;
			}
			// Going back to the question list lets UpdateQuestions redraw the green or red marker
			// for this verdict.
			gameController.GoToQuestion();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
