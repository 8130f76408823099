using UnityEngine;

public class RandomIdleAnimator : MonoBehaviour 
{
	private Animation animator;
	private double lastTime;

	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animation>();
		foreach(AnimationState state in animator)
		{
			state.speed = 0.2f;
		}

		lastTime = Time.time;
		// Backdating by 8 to 9 seconds makes the first idle play on the first Update, then every 5
		// seconds.
		lastTime -= 9;
		lastTime += Random.Range(0f, 1f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Time.time - lastTime > 5)
		{
			lastTime = Time.time;
			// Plays Idle0, Idle1 or Idle2. The integer Random.Range excludes 3.
			animator.Play("Idle" + Random.Range(0, 3));
		}
	}
}
