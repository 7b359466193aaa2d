/*
 * Plays the ending shown after a human passes the checkpoint. Start shows the ending image, clears
 * the fade overlay and texts, and starts one coroutine. That coroutine loops a warning sound,
 * types a system message, and fades the overlay to black while lowering the warning volume. It
 * then swaps to the disposed image and shows a stamp with its sound. Update ignores input until
 * the coroutine sets canClick at its end, after which a click, Space or Return loads the title
 * scene.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HumanEndingDirector : MonoBehaviour
{
    [Header("Scene Names")]
    [SerializeField] private string titleSceneName = "Title";

    [Header("Background Images")]
    [SerializeField] private GameObject endingImageRoot;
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

    [Header("Typing")]
    [SerializeField] private float charInterval = 0.04f;   // 글자 간격
    [SerializeField] private float textEndDelay = 3f;

    [Header("Timing")]
    [SerializeField] private float warningFadeDuration = 1.2f;
    [SerializeField] private float darkenDuration = 1.6f;
    [SerializeField] private float afterBlackDelay = 0.25f;
    [SerializeField] private float disposedHoldDelay = 0.15f;

    private bool canClick = false;

    private const string MESSAGE_2 =
        "[검문관의 계약 즉시 파기.\n폐기 기능을 실행합니다.]";

    private void Start()
    {
        // Time scale is global and survives scene loads, so this restores normal speed for the
        // scene.
        Time.timeScale = 1f;

        if (endingImageRoot != null) endingImageRoot.SetActive(true);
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

        if (Input.GetMouseButtonDown(0) ||
            Input.GetKeyDown(KeyCode.Space) ||
            Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene(titleSceneName);
        }
    }

    private IEnumerator PlaySequence()
    {
        if (warningSource != null && warningClip != null)
        {
            warningSource.clip = warningClip;
            warningSource.loop = true;
            warningSource.volume = 1f;
            warningSource.Play();
        }

        // Typing starts right after the warning begins, with no lead-in delay; waiting on the
        // nested coroutine blocks until every character and textEndDelay are done.
        if (systemText != null)
        {
            yield return StartCoroutine(
                TypeText(systemText, MESSAGE_2, charInterval, textEndDelay));
        }
        
        if (sfxSource != null && heartStopClip != null)
            sfxSource.PlayOneShot(heartStopClip);

        float t = 0f;
        while (t < 1f)
        {
            // t climbs from 0 to 1 over darkenDuration seconds, and the 0.01 floor avoids a zero
            // or negative divisor; with 1.6 s at 60 fps, t rises about 0.0104 per frame.
            t += Time.unscaledDeltaTime / Mathf.Max(0.01f, darkenDuration);

            if (fadeImage != null)
            {
                Color c = fadeImage.color;
                c.a = Mathf.Clamp01(t);
                fadeImage.color = c;
            }

            if (warningSource != null)
            {
                // t times darkenDuration is elapsed seconds, so the volume hits zero after
                // warningFadeDuration; with the defaults that is 1.2 s into the 1.6 s fade, at t =
                // 0.75. If warningFadeDuration is longer, Stop below cuts the sound short.
                float warningT = Mathf.Clamp01(
                    t * (darkenDuration / Mathf.Max(0.01f, warningFadeDuration)));
                warningSource.volume = 1f - warningT;
            }

            yield return null;
        }

        if (warningSource != null)
            warningSource.Stop();
        // Also ends the heart-stop one-shot if it is still playing.
        if (sfxSource != null)
            sfxSource.Stop();

        yield return new WaitForSecondsRealtime(afterBlackDelay);

        if (endingImageRoot != null) endingImageRoot.SetActive(false);
        if (disposedImageRoot != null) disposedImageRoot.SetActive(true);

        yield return new WaitForSecondsRealtime(disposedHoldDelay);

        if (stampText != null)
        {
            stampText.gameObject.SetActive(true);
            stampText.text = "[ 폐기 ]";
        }
        
        if (sfxSource != null && stampClip != null)
            sfxSource.PlayOneShot(stampClip);

        // Only from here does Update accept input to leave the scene.
        canClick = true;
    }

    /// <summary>
    /// Rebuilds the text one character per interval, then waits finalDelay if it is positive; the
    /// target must be non-null.
    /// </summary>
    private IEnumerator TypeText(TMP_Text target, string fullText, float interval, float finalDelay)
    {
        target.text = "";

        foreach (char c in fullText)
        {
            target.text += c;
            yield return new WaitForSecondsRealtime(interval);
        }

        if (finalDelay > 0f)
            yield return new WaitForSecondsRealtime(finalDelay);
    }
}
