/*
 * Loads the scene named Main when LoadGame is called.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour 
{
	public void LoadGame () 
	{
		Application.LoadLevel("Main");
	}
}
