using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class DayClearEndingDirector : MonoBehaviour
{
    [SerializeField] private TMP_Text endingText;

    [Header("Flow")]
    [SerializeField] private float startDelay = 3f;        // 시작 3초 후 텍스트
    [SerializeField] private string reasonLine = "임시 밤 통과";
    [SerializeField] private string judgementLine = "대상자 처치 완료";

    [Header("Type Settings")]
    [SerializeField] private float charInterval = 0.04f;   // 글자 간격
    [SerializeField] private float afterReasonDelay = 1.2f;


    [Header("Scene")]
    [SerializeField] private string nextSceneName = "Ending_DayClear";

    void Start()
    {
        StartCoroutine(Play());
    }

    /// <summary>
    /// Types the reason line, holds, erases it char by char, then types the judgement and holds 5s
    /// before loading index 12.
    /// </summary>
    IEnumerator Play()
    {
        if (endingText != null) endingText.text = "";
        yield return new WaitForSeconds(startDelay);

        // 1) 본문 타이핑
        if (endingText != null)
            yield return TypeText(endingText, reasonLine, charInterval);
        yield return new WaitForSeconds(afterReasonDelay);

        // 2) 유지 시간
        yield return new WaitForSeconds(2f);

        // 2) 문장 지우기
        if (endingText != null)
            yield return DeleteText();

        // 3-1) 본문 타이핑
        if (endingText != null)
            yield return TypeText(endingText, judgementLine, charInterval);

        // 3-2) 유지 시간
        yield return new WaitForSeconds(5f);

        var bgPanel = GameObject.Find("BG_Panel_Feedback");
        if (bgPanel != null)
            bgPanel.SetActive(!bgPanel.activeSelf);

        // Shares build index 12 with the bankruptcy ending; nextSceneName is unused.
        SceneManager.LoadScene(12);
    }

    IEnumerator TypeText(TMP_Text target, string fullText, float interval)
    {
        target.text = "";
        foreach (char c in fullText)
        {
            target.text += c;
            yield return new WaitForSeconds(interval);
        }
    }

    IEnumerator DeleteText()
    {
        // Resets to reasonLine before erasing, so any text left over is replaced first.
        endingText.text = reasonLine;

        // With an empty text, the loop does not run and deletion takes no time.
        while (endingText.text.Length > 0)
        {
            endingText.text = endingText.text.Substring(0, endingText.text.Length - 1);
            yield return new WaitForSeconds(charInterval);
        }
    }
}
