using UnityEngine;

public class ButtonSelectQuestion : MonoBehaviour 
{
	public GameController gameController;
	public int questionID;

	// Use this for initialization
	void Start ()
	{
		GetComponent<GenericButton>().releaseHandler += SelectQuestion;
	}

	void SelectQuestion (object sender, System.EventArgs e)
	{
		//Check if exists
		if (gameController.currentSelectedCharacter != null)
		{
			// GoToAnswer reads the question at currentQuestion, so it must be set first.
			gameController.currentQuestion = questionID;
			gameController.GoToAnswer();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
