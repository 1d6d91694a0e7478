/*
 * Counts a percentage label up from 0 to the target over TimeCost seconds with iTween, which calls
 * EditScore on each update.
 */
using UnityEngine;

public class PersentAnimation : MonoBehaviour {
	public UILabel ScoreLabel;
	public int Score;
	public float TimeCost;
	private int _score;
	void Start(){
		_score = Score;
	}

	public void ReSet(){
		_score = Score;
	}

	public void UpdateScore(){
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",_score,"time",TimeCost,"onUpdate","EditScore","EaseType",iTween.EaseType.linear));
				
		}

	/// <summary>
	/// Sets a new target before counting; Stop writes Score straight to the label.
	/// </summary>
	public void UpdateScore(int value){
		Score = value;
		_score = Score;
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",_score,"time",TimeCost,"onUpdate","EditScore","EaseType",iTween.EaseType.linear));
	}
	public void EditScore(int newScore){
		ScoreLabel.text = newScore.ToString ()+"%";
	
	}

	public void Stop(){
		EditScore (Score);
	}
}
