/*
 * Turns the camera rig while the mouse is near a side edge and zooms it with the scroll wheel,
 * both only once two seconds have passed since Start.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour 
{
	public Camera mainCamera;
	public Vector3 minZoom;
	public Vector3 maxZoom;
	public float cameraMoveSpeed = 1.0f;
	private float currentZoom = 0;

	private double lastTime;

	// Use this for initialization
	void Start ()
	{
		lastTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Time.time - lastTime > 2)
		{
			//Move Camera
			Vector3 screenPos = mainCamera.ScreenToViewportPoint(Input.mousePosition);
			
			if (screenPos.x < 0.1f)
			{
				transform.Rotate(Vector3.up, cameraMoveSpeed*Time.deltaTime);
			}

			if (screenPos.x > 0.9f)
			{
				transform.Rotate(Vector3.up, -cameraMoveSpeed*Time.deltaTime);
			}

			//CameraZoom
			currentZoom += Input.mouseScrollDelta.y*0.05f;
			// The clamp keeps the lerp between minZoom and maxZoom; each scroll step of 1 moves
			// 0.05, so 20 steps cross the whole range.
			currentZoom = Mathf.Clamp(currentZoom, 0, 1);
			mainCamera.transform.localPosition = Vector3.Lerp(minZoom, maxZoom, currentZoom);
		}
	}
}
