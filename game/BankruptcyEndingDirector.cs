/*
 * Runs a timed bankruptcy ending. Start resets the images, the fade overlay and the texts, then
 * starts one coroutine. That coroutine loops a warning sound, types a system message, and fades a
 * full-screen image to black while lowering the warning volume. It then swaps the background to
 * the disposed image and shows a stamp with its sound. Update ignores input until the coroutine
 * sets canClick at its very end; after that a click, Space or Return loads the title scene, and
 * every wait uses real time so the time scale does not change the pacing.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BankruptcyEndingDirector : MonoBehaviour
{
    [Header("Scene Names")]
    [SerializeField] private string titleSceneName = "Title";

    [Header("Background Images")]
    [SerializeField] private GameObject bankruptcyImageRoot;
    [SerializeField] private GameObject disposedImageRoot;

    [Header("UI")]
    [SerializeField] private Image fadeImage;
    [SerializeField] private TMP_Text systemText;
    [SerializeField] private TMP_Text stampText;
    
    [Header("Audio")]
    [SerializeField] private AudioSource warningSource;
    [SerializeField] private AudioSource sfxSource;
    [SerializeField] private AudioClip warningClip;
    [SerializeField] private AudioClip heartStopClip;
    [SerializeField] private AudioClip stampClip;

    [Header("Timing")]
    [SerializeField] private float textDelay = 0.2f;
    [SerializeField] private float warningFadeDuration = 1.2f;
    [SerializeField] private float darkenDuration = 1.6f;
    [SerializeField] private float afterBlackDelay = 0.25f;
    [SerializeField] private float disposedHoldDelay = 0.15f;

    [Header("System Text Typing")]
    [SerializeField] private float systemCharInterval = 0.04f;
    [SerializeField] private float systemTextEndDelay = 3f;

    /// <summary>
    /// Gate for leaving the scene; it stays false through the whole sequence, so input before the
    /// stamp appears does nothing.
    /// </summary>
    private bool canClick = false;

    private void Start()
    {
        // Time scale is global and carries across scene loads, so this restores normal speed for
        // anything scaled in this scene.
        Time.timeScale = 1f;

        if (bankruptcyImageRoot != null) bankruptcyImageRoot.SetActive(true);
        if (disposedImageRoot != null) disposedImageRoot.SetActive(false);

        if (fadeImage != null)
        {
            Color c = fadeImage.color;
            c.a = 0f;
            fadeImage.color = c;
        }

        if (systemText != null) systemText.text = "";
        if (stampText != null)
        {
            stampText.text = "";
            stampText.gameObject.SetActive(false);
        }

        StartCoroutine(PlaySequence());
    }

    private void Update()
    {
        if (!canClick) return;

        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene(titleSceneName);
        }
    }

    private IEnumerator PlaySequence()
    {
        Debug.Log("[Ending] Bankruptcy triggered.");

        if (warningSource != null)
        {
            warningSource.clip = warningClip;
            warningSource.loop = true;
            warningSource.volume = 1f;
            warningSource.Play();
        }

        yield return new WaitForSecondsRealtime(textDelay);

        if (systemText != null)
        {
            string line1 = "[검문관의 파산 여부 확인.\n계약 파기에 따른 폐기 기능을 실행합니다.]";
            // Waiting on the nested coroutine holds the sequence until typing and the end delay
            // finish; with the defaults, a 40-character line takes about 1.6 s of typing plus 3 s.
            yield return StartCoroutine(TypeText(systemText, line1, systemCharInterval, systemTextEndDelay));
        }
        
        if (sfxSource != null && heartStopClip != null)
            sfxSource.PlayOneShot(heartStopClip);

        float t = 0f;
        while (t < 1f)
        {
            // t runs from 0 to 1 over darkenDuration seconds of unscaled time, and the 0.01 floor
            // avoids dividing by zero or a negative duration; at 60 fps with 1.6 s, each frame
            // adds about 0.0104.
            t += Time.unscaledDeltaTime / Mathf.Max(0.01f, darkenDuration);

            if (fadeImage != null)
            {
                Color c = fadeImage.color;
                c.a = Mathf.Clamp01(t);
                fadeImage.color = c;
            }

            if (warningSource != null)
            {
                // Multiplying t by darkenDuration gives elapsed seconds, so the warning volume
                // reaches zero after warningFadeDuration seconds; with 1.2 s and 1.6 s it is
                // silent at t = 0.75, and a longer warning fade is simply cut by Stop below.
                float warningT = Mathf.Clamp01(t * (darkenDuration / Mathf.Max(0.01f, warningFadeDuration)));
                warningSource.volume = 1f - warningT;
            }

            yield return null;
        }

        // Stopping sfxSource also cuts off the heart-stop one-shot if it is still playing.
        if (warningSource != null) warningSource.Stop();
        if (sfxSource != null) sfxSource.Stop();

        yield return new WaitForSecondsRealtime(afterBlackDelay);

        if (bankruptcyImageRoot != null) bankruptcyImageRoot.SetActive(false);
        if (disposedImageRoot != null) disposedImageRoot.SetActive(true);

        yield return new WaitForSecondsRealtime(disposedHoldDelay);

        if (stampText != null)
        {
            stampText.gameObject.SetActive(true);
            stampText.text = "[폐기]";
        }
        
        if (sfxSource != null && stampClip != null)
            sfxSource.PlayOneShot(stampClip);

        canClick = true;
    }

    /// <summary>
    /// Rebuilds the text one character per interval, counting the newline as a character, then
    /// waits endDelay unless it is zero or less; the caller must pass a non-null target.
    /// </summary>
    private IEnumerator TypeText(TMP_Text targetText, string fullText, float charInterval, float endDelay)
    {
        targetText.text = "";

        foreach (char c in fullText)
        {
            targetText.text += c;
            yield return new WaitForSecondsRealtime(charInterval);
        }

        if (endDelay > 0f)
            yield return new WaitForSecondsRealtime(endDelay);
    }
}
