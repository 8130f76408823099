using UnityEngine;

public class SelectedAnimation : MonoBehaviour 
{
	public float startScale = 1.0f;
	public float endScale = 2.0f;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The cosine weight cycles from 1 to 0, so scale oscillates between endScale and
		// startScale every 2π seconds.
		float lerpT = Mathf.Lerp(startScale, endScale, 0.5f + 0.5f*Mathf.Cos(Time.time));
		transform.localScale = new Vector3(lerpT, lerpT, lerpT);
	}
}
