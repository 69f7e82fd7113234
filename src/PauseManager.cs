/*
 * Pauses and resumes play. Pausing swaps the pause icon for the pause canvas, copies the current
 * score into it and pauses the AudioManager's AudioSource. It then requests the bottom ad banner
 * and sets timeScale to 0, and resuming reverses each step.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour
{
    public State PauseState;

    [SerializeField]
    GameObject PauseIconGO;
    GameObject AudioManagerGO;
    [SerializeField]
    GameObject PauseCanvasGO;
    [SerializeField]
    GameObject ScoreTextGO;

    [SerializeField]
    GameObject ScoreUITextGO;

    private AdMobManager AdMobManager;

    // Use this for initialization
    void Start()
    {
        // Found in Start, so both pause methods depend on Start having run with an AudioManager
        // object and an AdMobManager in the scene.
        AudioManagerGO = GameObject.Find("AudioManager");
        this.AdMobManager = FindObjectOfType<AdMobManager>();
        PauseState = State.Playing;
    }

    public void PauseTheGame()
    {
        PauseState = State.Paused;
        PauseIconGO.SetActive(false);
        PauseCanvasGO.SetActive(true);
        ScoreTextGO.GetComponent<Text>().text = ScoreUITextGO.GetComponent<GameScore>().Score.ToString();

        AudioSource audioSource = AudioManagerGO.GetComponent<AudioSource>();
        audioSource.Pause();
        this.AdMobManager.RequestBannerBottom();

        // A timeScale of 0 also halts the mode managers' timers, which count down by
        // Time.deltaTime.
        Time.timeScale = 0f;
    }

    public void ResumeTheGame()
    {
        PauseState = State.Playing;
        PauseIconGO.SetActive(true);
        PauseCanvasGO.SetActive(false);

        AudioSource audioSource = AudioManagerGO.GetComponent<AudioSource>();
        audioSource.UnPause();
        this.AdMobManager.HideBanner();

        Time.timeScale = 1f;
    }

    public enum State
    {
        Paused,
        Playing
    }
}
