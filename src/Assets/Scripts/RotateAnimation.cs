/*
 * Swings a menu about its local z axis. Activate resets the rotation and sets angle to 0, so
 * Update turns the menu by angleSpeed degrees per second until maxAngle. With the defaults of 2
 * and 45 that takes 22.5 seconds. Dectivate holds the menu at the reset rotation.
 */
using UnityEngine;

public class RotateAnimation : MonoBehaviour 
{
	public float angleSpeed = 2;
    public float maxAngle = 45;
    private float angle;
	private Vector3 originalRotation;

	// Use this for initialization
	void Start () 
	{
		originalRotation = new Vector3(331, 106, 280);
		transform.localEulerAngles = originalRotation;
		angle = maxAngle;
	}

	public void Activate()
	{
		angle = 0;
		transform.localEulerAngles = originalRotation;
	}

	public void Dectivate()
	{
		angle = maxAngle;
		transform.localEulerAngles = originalRotation;
	}

	// Update is called once per frame
	void Update ()
    {
		if (angle < maxAngle)
		{
            angle += angleSpeed * Time.deltaTime;
			transform.localEulerAngles += new Vector3(0, 0, angleSpeed * Time.deltaTime);
		}
	}
}
