using UnityEngine;

public class ButtonRestart : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		GetComponent<GenericButton>().releaseHandler += RestartLevel;
	}

	void RestartLevel (object sender, System.EventArgs e)
	{
		// Reloads the Main scene, so GameController's Start draws a new random setup.
		Application.LoadLevel("Main");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
