/*
 * Tilts the HUD with the mouse. Each axis maps screen position 0 to 1 onto -1 to 1, scaled by its
 * speed in degrees, so the centre gives 0 and the right edge gives movementXSpeed.
 */
using UnityEngine;

public class HUDMove : MonoBehaviour 
{
	public float movementXSpeed;
	public float movementYSpeed;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		float currentMouseX = Input.mousePosition.x / Screen.width;
		float currentMouseXLerp = Mathf.Lerp(-1, 1, currentMouseX);

		float currentMouseY = Input.mousePosition.y / Screen.height;
		float currentMouseYLerp = Mathf.Lerp(-1, 1, currentMouseY);

		transform.localEulerAngles = new Vector3(movementXSpeed*currentMouseXLerp, movementYSpeed*currentMouseYLerp, 0);
	}
}
