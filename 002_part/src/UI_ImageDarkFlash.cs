using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Darkens an image for a moment, then restores the colour captured when the flash began.
/// </summary>
public class UI_ImageDarkFlash : MonoBehaviour
{
    [Header("Target Image")]
    public Image targetImage;

    [Header("Dark Settings")]
    [Range(0f, 1f)]
    public float darkAmount = 0.4f;
    public float duration = 0.15f;

    public void PlayDarkFlash()
    {
        // Overlapping flashes can capture an already darkened colour and restore to it; example
        // with 0.4, a red of 1.0 drops to 0.6.
        StartCoroutine(DarkFlash());
    }

    IEnumerator DarkFlash()
    {
        Color c = targetImage.color;

        // 어둡게
        targetImage.color = new Color(
            c.r * (1f - darkAmount),
            c.g * (1f - darkAmount),
            c.b * (1f - darkAmount),
            c.a
        );

        yield return new WaitForSeconds(duration);

        // 원래 색으로
        targetImage.color = c;
    }
}
