/*
 * Handles menu buttons. Each load method plays the shared click sound, then starts a coroutine
 * that hides the ad banner, restores normal time and hides whichever canvases are assigned. The
 * coroutine then shows the loading screen and starts an asynchronous scene load. The active mode
 * manager sets GameMode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public Mode GameMode;

    public GameObject MainCanvasGO;
    public GameObject GameOverCanvasGO;
    public GameObject PauseCanvasGO;
    public GameObject AudioManagerGO;

    public GameObject LoadingSceneGO;
    public Image LoadingSliderImage;

    public void Start()
    {
        // Resets time, which the pause and game over screens leave at 0.
        Time.timeScale = 1f;
    }

    public enum Mode
    {
        ColorTap,
        ComboTrick
    }

    public void LoadColorTapScene()
    {
        this.ClickedButtonSound();
        StartCoroutine(LoadSceneAsync("ColorTap"));
    }

    public void LoadComboTrickScene()
    {
        this.ClickedButtonSound();
        StartCoroutine(LoadSceneAsync("ComboTrick"));
    }

    public void LoadMainMenuScene()
    {
        this.ClickedButtonSound();
        StartCoroutine(LoadSceneAsync("MainMenu"));
    }

    public IEnumerator LoadSceneAsync(string sceneName)
    {
        var adMobManager = FindObjectOfType<AdMobManager>();
        adMobManager.HideBanner();
        // These buttons are used from the frozen pause and game over screens, so time is restored
        // before the new scene loads.
        Time.timeScale = 1;
        if (MainCanvasGO != null)
        {
            MainCanvasGO.SetActive(false);
        }

        if (PauseCanvasGO != null)
        {
            PauseCanvasGO.SetActive(false);
        }

        if (GameOverCanvasGO != null)
        {
            GameOverCanvasGO.SetActive(false);
        }

        LoadingSceneGO.SetActive(true);
        // The load is started but not awaited, so the coroutine ends after one frame while Unity
        // finishes loading the scene.
        SceneManager.LoadSceneAsync(sceneName);

        yield return null;
    }

    public void ClickedButtonSound()
    {
        // Looked up by name on first use when not set in the Inspector.
        if (AudioManagerGO == null)
        {
            AudioManagerGO = GameObject.Find("AudioManager");
        }
        AudioManagerGO.GetComponent<AudioManager>().ClickedButtonSound();
    }

    public void QuitApplication()
    {
        this.ClickedButtonSound();
        Application.Quit();
    }
}
