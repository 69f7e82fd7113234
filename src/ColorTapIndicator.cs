/*
 * Paints the indicator's own Image in the colour asked for and refills the separate timer image to
 * full.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the colour to tap, and the timer bar that ColorTapManager drains.
/// </summary>
public class ColorTapIndicator : MonoBehaviour
{
    public Image TimerImage;

    public void ResetTimer()
    {
        TimerImage.fillAmount = 1f;
    }

    public void ChangeColor(ShapeManager.Color color)
    {
        Image image = GetComponent<Image>();
        // A value with no case here leaves the colour as it was; Purple is mixed from equal red
        // and blue at half strength.
        switch (color)
        {
            case ShapeManager.Color.Green:
                image.color = Color.green;
                break;
            case ShapeManager.Color.Red:
                image.color = Color.red;
                break;
            case ShapeManager.Color.Yellow:
                image.color = Color.yellow;
                break;
            case ShapeManager.Color.Purple:
                image.color = new Color(0.5f, 0f, 0.5f);
                break;
            case ShapeManager.Color.Blue:
                image.color = Color.blue;
                break;
        }
    }
}
