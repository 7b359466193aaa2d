using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class HumanEndingDirector : MonoBehaviour
{
    [SerializeField] private TMP_Text endingText;

    [Header("Flow")]
    [SerializeField] private float startDelay = 3f;        // 시작 3초 후 텍스트
    [SerializeField] private string reasonLine = "스팸 3명 처치";
    [SerializeField] private float afterReasonDelay = 1.2f;

    [Header("Judgement")]
    [SerializeField] private string judgementLine = "자네는 인간이 맞군.";

    [Header("Type Settings")]
    [SerializeField] private float charInterval = 0.04f;   // 글자 간격

    [Header("Scene")]
    [SerializeField] private string nextSceneName = "Ending_Human";

    void Start()
    {
        StartCoroutine(Play());
    }

    /// <summary>
    /// The text is not cleared before startDelay; TypeText clears it once typing starts.
    /// </summary>
    IEnumerator Play()
    {
        yield return new WaitForSeconds(startDelay);

        // 1) 본문 타이핑
        if (endingText != null)
            yield return TypeText(endingText, reasonLine, charInterval, 0f);

        // A fixed 1s gap, since afterReasonDelay is not used in this flow.
        yield return new WaitForSeconds(1f);

        // 3-1) 본문 타이핑
        if (endingText != null)
            yield return TypeText(endingText, judgementLine, charInterval, 0f);

        // 3-2) 유지 시간
        yield return new WaitForSeconds(5f);

        var bgPanel = GameObject.Find("BG_Panel_Feedback");
        if (bgPanel != null)
            bgPanel.SetActive(!bgPanel.activeSelf);

        // Human ending goes to build index 10; nextSceneName is ignored.
        SceneManager.LoadScene(10);
    }

    IEnumerator TypeText(TMP_Text target, string fullText, float interval, float finalDelay)
    {
        // Each call replaces the text, so the judgement line overwrites the reason line.
        target.text = "";

        foreach (char c in fullText)
        {
            target.text += c;
            yield return new WaitForSeconds(interval);
        }

        yield return new WaitForSeconds(finalDelay);
    }
}
