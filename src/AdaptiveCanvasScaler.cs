/*
 * Replaces the canvas scaler's scale-with-screen-size step so the reference resolution is matched
 * against the size of the display the canvas targets. When aspect adaptation is on,
 * match-width-or-height ignores the serialized match weight. It uses width or height alone, chosen
 * by the aspect ratio of the canvas's own rectangle.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Provides for adaptive canvas scaler.
/// </summary>
public class AdaptiveCanvasScaler : CanvasScaler
{
    /// <summary>
    /// Is this view aspect adaptive?
    /// </summary>
    [SerializeField]
    public bool IsAspectAdaptive = true;

    /// <summary>
    /// The default implementation of the scaler calls this function to apply the scaling.
    /// </summary>
    protected override void HandleScaleWithScreenSize()
    {
        // Screen size is the fallback: a canvas aimed at display 0, or at an index past the
        // connected displays, keeps it.
        Vector2 screenSize = new Vector2(Screen.width, Screen.height);
        int dispIdx = GetComponent<Canvas>().targetDisplay;
        if (dispIdx > 0 && dispIdx < Display.displays.Length)
        {
            Display disp = Display.displays[dispIdx];
            screenSize = new Vector2(disp.renderingWidth, disp.renderingHeight);
        }

        float scaleFactor = 0f;

        switch (m_ScreenMatchMode)
        {
            case ScreenMatchMode.Expand:
                {
                    // Expand takes the smaller ratio so the whole reference area fits. For
                    // example, a 2048x1536 screen on a 1024x1024 reference gives min(2, 1.5) =
                    // 1.5.
                    scaleFactor = Mathf.Min(
                                      screenSize.x / m_ReferenceResolution.x,
                                      screenSize.y / m_ReferenceResolution.y);
                    break;
                }
            case ScreenMatchMode.Shrink:
                {
                    scaleFactor = Mathf.Max(
                                      screenSize.x / m_ReferenceResolution.x,
                                      screenSize.y / m_ReferenceResolution.y);
                    break;
                }
            case ScreenMatchMode.MatchWidthOrHeight:
                {
                    // Ratios are blended in log2 space so width and height count evenly; a weight
                    // of 0 gives exactly the width ratio and a weight of 1 the height ratio.
                    float logWidth = Mathf.Log(screenSize.x / m_ReferenceResolution.x, 2);
                    float logHeight = Mathf.Log(screenSize.y / m_ReferenceResolution.y, 2);
                    if (this.IsAspectAdaptive)
                    {
                        var rectTransform = GetComponent<RectTransform>();
                        // A 1080x2340 rect has a ratio of 0.46, below 0.562, so width decides; a
                        // 1080x1920 rect gives 0.5625 and height decides.
                        scaleFactor = Mathf.Pow(2, Mathf.Lerp(logWidth, logHeight, rectTransform.rect.width / rectTransform.rect.height < 0.562 ? 0 : 1));
                    }
                    else
                    {
                        scaleFactor = Mathf.Pow(2, Mathf.Lerp(logWidth, logHeight, m_MatchWidthOrHeight));
                    }
                    break;
                }
            default:
                {
                    scaleFactor = 0;
                    break;
                }
        }

        SetScaleFactor(scaleFactor);
        SetReferencePixelsPerUnit(m_ReferencePixelsPerUnit);
    }
}
