/*
 * Fades the tk2d text from its starting colour to fully transparent over fadeOutTime seconds, then
 * destroys the object.
 */
using UnityEngine;

public class FadeOutText : MonoBehaviour 
{
	public float fadeOutTime;
	private tk2dTextMesh fadeText;
	private double lastTime;
	private Color originalColour;

	// Use this for initialization
	void Start ()
	{
		fadeText = GetComponent<tk2dTextMesh>();
		originalColour = fadeText.color;
		lastTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Time.time - lastTime > fadeOutTime)
		{
			Destroy(gameObject);
		}
		else
		{
			// The factor is elapsed time over fadeOutTime, so at half the time the alpha is half
			// the original.
			fadeText.color = Color.Lerp(originalColour, new Color(originalColour.r, originalColour.g, originalColour.b, 0), (float)(Time.time - lastTime)/fadeOutTime);
		}
	}
}
