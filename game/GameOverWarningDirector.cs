/*
 * Shows a warning overlay when EntrantManager raises OnGameOver, then moves to the human ending
 * scene. Awake hides the panel. The first event shows it, starts a looping siren, types the
 * message character by character, waits endDelay and loads the scene, with every wait in real
 * time.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverWarningDirector : MonoBehaviour
{
    [Header("Scene")]
    [SerializeField] private string humanEndingSceneName = "Ending_Human";

    [Header("UI")]
    [SerializeField] private CanvasGroup group;      // warning 패널에 붙은 CanvasGroup
    [SerializeField] private TMP_Text warningText;   // warning 칸에 있는 TMP_Text

    [Header("Audio")]
    [SerializeField] private AudioSource sirenSource;
    [SerializeField] private AudioClip sirenClip;

    [Header("Typing")]
    [SerializeField] private float charInterval = 0.04f;   // 글자 간격
    [SerializeField] private float endDelay = 3f; // 타이핑 끝난 뒤 대기

    [Header("Flow")]
    [SerializeField] private float beforeTypingDelay = 0.1f; // 작은 텀(원하면 0)

    /// <summary>
    /// Guards against a second OnGameOver starting the sequence again.
    /// </summary>
    private bool running = false;

    private const string MESSAGE_1 =
        "[인간 개체의 검문소 통과 확인.\n검문 중단. 검문소를 임시 폐쇄합니다.]";

    private void Awake()
    {
        if (group != null)
        {
            group.alpha = 0f;
            group.blocksRaycasts = false;
            group.interactable = false;
        }

        if (warningText != null)
            warningText.text = "";
    }

    private void OnEnable()
    {
        // OnGameOver is static, so unsubscribing in OnDisable stops the event from holding this
        // component after it is disabled or destroyed.
        EntrantManager.OnGameOver += HandleGameOver;
    }

    private void OnDisable()
    {
        EntrantManager.OnGameOver -= HandleGameOver;
    }

    private void HandleGameOver()
    {
        if (running) return;
        running = true;
        StartCoroutine(Sequence());
    }

    private IEnumerator Sequence()
    {
        // ---- 1) warning 패널 표시 ----
        if (group != null)
        {
            group.alpha = 1f;
            // Blocking raycasts keeps clicks from reaching UI beneath the overlay, while
            // interactable stays false.
            group.blocksRaycasts = true;
            group.interactable = false;
        }

        // ---- 2) 사이렌 재생 ----
        if (sirenSource != null && sirenClip != null)
        {
            sirenSource.clip = sirenClip;
            sirenSource.loop = true;
            sirenSource.volume = 1f;
            sirenSource.Play();
        }

        yield return new WaitForSecondsRealtime(beforeTypingDelay);

        // ---- 3) 문구 1글자씩 타닥타닥 출력 후 3초 대기 ----
        if (warningText != null)
            yield return StartCoroutine(TypeText(warningText, MESSAGE_1, charInterval, endDelay));

        // ---- 4) HumanEnding으로 이동 ----
        SceneManager.LoadScene(humanEndingSceneName);
    }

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
