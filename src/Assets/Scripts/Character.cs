/*
 * Holds one suspect's profile, questions and the testimony data that GameController fills in:
 * room, linked characters, who they blame and whether they are the liar. Start gives each question
 * a random answer ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class Character : MonoBehaviour 
{
	[System.Serializable]
	public class Question
	{
		public enum QuestionState { UNRESOLVED, TRUTH, LIE }
		public enum QuestionTypes { WHERE, SEE }
		
		public string questionDescription;
		public QuestionTypes questionType;
		
		[HideInInspector]
		public QuestionState questionState;
		
		[HideInInspector]
		public int questionAnswerID;
	}

	public Question[] questions;

	[HideInInspector]
	public string roomName;
	public List<Character> characterLinks = new List<Character>();
	public Character blameCharacter;
	
	public string characterName;
	public string characterAge;
	public string characterJob;

	public bool isCharacterLier;
	public int characterID;

	// Use this for initialization
	void Start ()
	{
		//randomize truth
		for (int i = 0; i < questions.Length; i++)
		{
			// Integer Random.Range excludes the upper bound, so each ID is 0 to 3.
			int randomAnswerID = Random.Range(0, 4);
			questions[i].questionAnswerID = randomAnswerID;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
