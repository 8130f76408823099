using UnityEngine;

public class LookAtCamera : MonoBehaviour 
{
	public Camera mainCamera;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Forward points away from the camera along the line between them.
		transform.forward = -(mainCamera.transform.position - transform.position).normalized;
	}
}
