using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Darkens an image for a moment, then restores the colour captured in Awake.
/// </summary>
public class UI_ImageDarkFlash : MonoBehaviour
{
    [Header("Target Image")]
    public Image targetImage;   // 이미지

    [Header("Dark Settings")]
    [Range(0f, 1f)]
    public float darkAmount = 0.5f; // 얼마나 어둡게 (0 ~ 1)

    public float duration = 2f; // 유지 시간 (2초)

    private Color originalColor;
    private bool isPlaying;

    void Awake()
    {
        if (targetImage == null)
            targetImage = GetComponent<Image>();

        // Captured once in Awake; later color changes made elsewhere are overwritten when a flash
        // ends.
        originalColor = targetImage.color;
    }

    // 버튼에 연결해서 실행
    public void PlayDarkFlash()
    {
        // A new call stops a flash still playing, so the latest press keeps the image dark for
        // the whole duration.
        StopAllCoroutines();
        StartCoroutine(DarkFlash());
    }

    IEnumerator DarkFlash()
    {
        isPlaying = true;

        // 어둡게 변경
        Color darkColor = originalColor * darkAmount;
        // Multiplying the color also scales alpha, so alpha is put back; e.g. darkAmount 0.5 turns
        // (1,1,1,1) into (0.5,0.5,0.5,1).
        darkColor.a = originalColor.a;
        targetImage.color = darkColor;

        // 2초 유지
        yield return new WaitForSeconds(duration);

        // 원래 색으로 변경
        targetImage.color = originalColor;
        isPlaying = false;
    }
}
