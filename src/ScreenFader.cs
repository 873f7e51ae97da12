using UnityEngine;

/// <summary>
/// Fades a full-screen overlay to black or back to clear.
/// </summary>
public class ScreenFader : MonoBehaviour
{
    public CanvasGroup overlay;
    public float fadeSpeed = 1;   // Alpha per second.
    private float targetAlpha;

    public void FadeMe()
    {
        targetAlpha = 1;
    }

    public void FadeMeClear()
    {
        targetAlpha = 0;
    }

    void Update()
    {
        overlay.alpha = Mathf.MoveTowards(overlay.alpha, targetAlpha, fadeSpeed * Time.deltaTime);
    }
}
