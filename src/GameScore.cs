/*
 * Holds an integer score and writes it into the Text component on the same GameObject whenever
 * Score is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameScore : MonoBehaviour
{
    Text scoreTextUI;

    int score;
    public int Score {get {return score;} set {score = value; UpdateScoreTextUI();} }

	// Use this for initialization
	void Start () {
	    scoreTextUI = GetComponent<Text>();
	}

    void UpdateScoreTextUI() {
        // Looks the Text up here too, because Score can be set before Start has run.
        if(scoreTextUI == null) scoreTextUI = GetComponent<Text>();
        scoreTextUI.text = String.Format("{0:0}", score);
    }
}
