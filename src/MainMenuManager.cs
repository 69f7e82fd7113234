/*
 * Requests the top ad banner once on the main menu, after Start finds an AdMobManager;
 * HasBeenDisplayed keeps it to one request.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour
{
    private AdMobManager AdMobManager;
    private bool HasBeenDisplayed;

    // Use this for initialization
    void Start()
    {
        this.AdMobManager = FindObjectOfType<AdMobManager>();
    }

    void Update()
    {
        if (this.AdMobManager != null && HasBeenDisplayed == false)
        {
            this.AdMobManager.RequestBannerTop();
            HasBeenDisplayed = true;
        }
    }
}
