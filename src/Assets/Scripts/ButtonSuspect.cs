using UnityEngine;

public class ButtonSuspect : MonoBehaviour 
{
	public GameController gameController;

	// Use this for initialization
	void Start ()
	{
		GetComponent<GenericButton>().releaseHandler += SuspectPerson;
	}

	void SuspectPerson (object sender, System.EventArgs e)
	{
		// Accusing always ends the game. SuspectCharacter compares characterIDs.
		gameController.SuspectCharacter(gameController.currentSelectedCharacter);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
