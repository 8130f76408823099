/*
 * Turns mouse presses on this object into click and release events by raycasting from the HUD
 * camera, found by the name tk2dCamera, every frame. The ButtonX scripts subscribe to
 * releaseHandler. A release fires only if the press began on this same button.
 */
using UnityEngine;

public delegate void ClickEventHandler(object sender, System.EventArgs e);
public delegate void ReleaseEventHandler(object sender, System.EventArgs e);

public class GenericButton : MonoBehaviour 
{
	private Camera hudCamera;
	private bool clickedButton = false;
	public event ClickEventHandler clickHandler;
	public event ReleaseEventHandler releaseHandler; 

	protected virtual void OnClickButton(System.EventArgs e) 
	{
		if (clickHandler != null)
			clickHandler(this, e);
	}

	protected virtual void OnReleaseButton(System.EventArgs e) 
	{
		if (releaseHandler != null)
			releaseHandler(this, e);
	}

	// Use this for initialization
	void Start () 
	{
		hudCamera = GameObject.Find("tk2dCamera").GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Ray cameraRay = hudCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		if (Physics.Raycast(cameraRay, out hit, 50))
		{
			// The hit must be tagged MenuButton and be this very transform, so overlapping buttons
			// do not trigger each other.
			if (hit.transform.tag == "MenuButton" && hit.transform == transform)
			{
				if (Input.GetMouseButtonDown(0))
				{
					OnClickButton(System.EventArgs.Empty);
					clickedButton = true;
				}
				else if (Input.GetMouseButtonUp(0) && clickedButton)
				{	
					OnReleaseButton(System.EventArgs.Empty);
				}
			}
		}

		// The flag clears on any mouse-up, so pressing here and releasing elsewhere cancels the
		// release event.
		if (Input.GetMouseButtonUp(0))
		{
			clickedButton = false;
		}
	}
}
