using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class BankruptcyEndingDirector : MonoBehaviour
{
    [SerializeField] private TMP_Text endingText;

    [Header("Flow")]
    [SerializeField] private float startDelay = 3f;        // 시작 3초 후 텍스트
    [SerializeField] private string reasonLine = "몸이 좋치 않습니다....";
    [SerializeField] private float afterReasonDelay = 1.2f;

    [Header("Type Settings")]
    [SerializeField] private float charInterval = 0.04f;   // 글자 간격

    [Header("Scene")]
    [SerializeField] private string nextSceneName = "Ending_Bankruptcy";

    void Start()
    {
        StartCoroutine(Play());
    }
    /// <summary>
    /// Default timing: 3s wait, typing, then 1.2s plus a fixed 5s, then the toggled panel and a
    /// build-index load.
    /// </summary>
    IEnumerator Play()
    {
        if (endingText != null) endingText.text = "";

        yield return new WaitForSeconds(startDelay);

        // 1) 본문 타이핑
        if (endingText != null)
            yield return TypeText(endingText, reasonLine, charInterval, 0f);
        yield return new WaitForSeconds(afterReasonDelay);
        // This extra fixed 5s hold cannot be set in the Inspector, unlike afterReasonDelay.
        yield return new WaitForSeconds(5f);
        
        var bgPanel = GameObject.Find("BG_Panel_Feedback");
        if (bgPanel != null)
            bgPanel.SetActive(!bgPanel.activeSelf);

        // Loads by build index 12, not nextSceneName, so the build order decides the target scene.
        SceneManager.LoadScene(12);
    }

    IEnumerator TypeText(TMP_Text targetText, string fullText ,float charInterval, float endDelay)
    {
        targetText.text = "";
        foreach(char c in fullText)
        {
            // Appending one char per step rebuilds the string each frame, which is fine for short
            // lines.
            targetText.text += c;
            yield return new WaitForSeconds(charInterval);
        }
        yield return new WaitForSeconds(endDelay);

    }
}
