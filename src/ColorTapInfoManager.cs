/*
 * Shows the ColorTap info panel at start and freezes game time until the player dismisses it,
 * either for this session or for good through a PlayerPrefs flag.
 */
using UnityEngine;

public class ColorTapInfoManager : MonoBehaviour
{
    [SerializeField]
    GameObject InfoCanvasGO;
    
    // Use this for initialization
    void Start()
    {
        var wantsToHideInfoPanel = PlayerPrefs.GetInt("WantsToHideColorTapInfoPanel");
        // A missing key reads as 0, so the panel shows on first launch.
        if (wantsToHideInfoPanel == 0)
        {
            InfoCanvasGO.SetActive(true);            
            Time.timeScale = 0f;
        }
        else
        {
            InfoCanvasGO.SetActive(false);
            Time.timeScale = 1f;
        }
    }

    public void HideOnly()
    {
        InfoCanvasGO.SetActive(false);        
        Time.timeScale = 1f;
    }

    public void HideForEver()
    {
        this.HideOnly();
        PlayerPrefs.SetInt("WantsToHideColorTapInfoPanel", 1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
