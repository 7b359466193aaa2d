/*
 * Plays a click-driven day-clear ending across three panels. The Sequence coroutine shows
 * narration that advances on input, types a line on the ending panel, then switches to the clear
 * panel with a gunshot and reveals a CLEAR label after a delay. Update and the coroutine work
 * through two flags: WaitForClick raises waitingClick and Update lowers it on a click, Space or
 * Return. canExit, set last, makes that same input load the title scene.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DayClearEndingDirector : MonoBehaviour
{
    [Header("Scene")]
    [SerializeField] private string titleSceneName = "Title";

    [Header("Panels")]
    [SerializeField] private GameObject panelNarration; // title+Image
    [SerializeField] private GameObject panelEnding;    // Image 갱신 칸
    [SerializeField] private GameObject panelClear;     // Clear 이미지칸

    [Header("Texts")]
    [SerializeField] private TMP_Text narrationText;    // 중앙 문구(2줄 한 번에)
    [SerializeField] private TMP_Text endingLineText;   // LINE3 타닥타닥
    [SerializeField] private TMP_Text clearText;        // "CLEAR" 표시(있으면)

    [Header("Audio")]
    [SerializeField] private AudioSource sfxSource;     // 효과음(총성)
    [SerializeField] private AudioClip gunshotClip;     // 총성 클립

    [Header("Typing (LINE3)")]
    [SerializeField] private float charInterval = 0.04f;   // 글자 간격

    [Header("Clear Timing")]
    [SerializeField] private float clearAppearDelay = 3f; // 총성 이후 3초 뒤 CLEAR 표시

    /// <summary>
    /// waitingClick is true only while WaitForClick is pending; canExit turns true once the CLEAR
    /// label is shown.
    /// </summary>
    private bool waitingClick = false;
    private bool canExit = false;

    private const string LINE1 =
        "[마지막 검문을 마치자마자 두 명의 경호유닛이 나에게 찾아왔다.]";
    private const string LINE2 =
        "[난 경호유닛들의 인솔을 받으며 이동했지만 방향은 도시가 아니였다.]";
    private const string LINE3 =
        "[해당 검문관의 퇴직 절차를 진행합니다.]";

    private void Start()
    {
        Time.timeScale = 1f;

        SetActivePanel(panelNarration);

        if (narrationText != null) narrationText.text = "";
        if (endingLineText != null) endingLineText.text = "";
        if (clearText != null)
        {
            clearText.text = "";
            clearText.gameObject.SetActive(false);
        }

        StartCoroutine(Sequence());
    }

    private void Update()
    {
        // 씬 이동은 3초 뒤에만, PressSpace(클릭) 유지
        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
        {
            // canExit is checked first, so once the sequence ends, input always leaves the scene.
            if (canExit)
            {
                SceneManager.LoadScene(titleSceneName);
                return;
            }

            // Input while no wait is pending, such as during typing or the clear delay, is dropped
            // rather than kept for the next wait.
            if (waitingClick)
                waitingClick = false;
        }
    }

    private IEnumerator Sequence()
    {
        // 1) 첫 화면(클릭)
        if (narrationText != null) narrationText.text = LINE1;
        yield return WaitForClick();

        // 2) 두 줄 표시(클릭)
        if (narrationText != null) narrationText.text = LINE1 + "\n" + LINE2;
        yield return WaitForClick();

        // 3) Ending 패널로 교체 + 타닥타닥 1글자씩(클릭으로 넘어감)
        SetActivePanel(panelEnding);

        if (endingLineText != null)
            yield return StartCoroutine(TypeText(endingLineText, LINE3, charInterval));

        yield return WaitForClick();

        // 4) Clear 패널 + 총성 → 3초 뒤 CLEAR
        SetActivePanel(panelClear);

        // 클릭이 총성 재생까지 끝나면, 타이틀로 가지 않고 3초 대기
        if (sfxSource != null && gunshotClip != null)
            sfxSource.PlayOneShot(gunshotClip);

        // 3초 뒤 클리어 표시
        if (clearText != null)
        {
            clearText.text = "";
            clearText.gameObject.SetActive(false);
        }

        // Real-time wait, so the CLEAR label appears after clearAppearDelay seconds even at a time
        // scale of zero.
        yield return new WaitForSecondsRealtime(clearAppearDelay);

        if (clearText != null)
        {
            clearText.gameObject.SetActive(true);
            clearText.text = "[CLEAR]";
        }

        canExit = true;
    }

    /// <summary>
    /// Hides all three panels, then shows the given one; passing null leaves all of them hidden.
    /// </summary>
    private void SetActivePanel(GameObject panel)
    {
        if (panelNarration != null) panelNarration.SetActive(false);
        if (panelEnding != null) panelEnding.SetActive(false);
        if (panelClear != null) panelClear.SetActive(false);

        if (panel != null) panel.SetActive(true);
    }

    private IEnumerator WaitForClick()
    {
        waitingClick = true;
        // This first yield makes at least one frame pass before the flag is checked, so the wait
        // cannot end on the frame it began.
        yield return null;
        while (waitingClick) yield return null;
    }

    /// <summary>
    /// Types one character per interval with no trailing delay; the click wait that follows takes
    /// its place.
    /// </summary>
    private IEnumerator TypeText(TMP_Text target, string fullText, float interval)
    {
        target.text = "";
        foreach (char c in fullText)
        {
            target.text += c;
            yield return new WaitForSecondsRealtime(interval);
        }
    }
}
