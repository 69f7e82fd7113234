/*
 * Shifts the background sprite's blue channel every physics step. Blue moves toward 0 while
 * CurrentColorTransition is Darken, which Start sets, and toward 1 while it is Lighten.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    GameObject BackgroundGO;
    public enum ColorTransition {Darken, Lighten};
    public ColorTransition CurrentColorTransition;
    
	// Use this for initialization
	void Start () {
	    BackgroundGO = GameObject.Find("GameBackgroundGradient");

        CurrentColorTransition = ColorTransition.Darken;
	}

    void FixedUpdate() {
        if(CurrentColorTransition == ColorTransition.Darken) { DarkenBackground(); }
        else { LightenBackground(); }
    }

    public void DarkenBackground() {
        Color CurrentColor = BackgroundGO.GetComponent<SpriteRenderer>().color;
        // Blue changes by deltaTime/5 per step, so a full sweep takes about 5 s. The check comes
        // before the step, so blue can end slightly past 0. The three-argument Color also resets
        // alpha to 1.
        if(CurrentColor.b > 0)
            BackgroundGO.GetComponent<SpriteRenderer>().color = new Color(CurrentColor.r, 
                CurrentColor.g, CurrentColor.b - Time.deltaTime/5);
    }

    public void LightenBackground() {
        Color CurrentColor = BackgroundGO.GetComponent<SpriteRenderer>().color;
        if(CurrentColor.b < 1)
            BackgroundGO.GetComponent<SpriteRenderer>().color = new Color(CurrentColor.r, 
                CurrentColor.g, CurrentColor.b + Time.deltaTime/5);
    }
}
