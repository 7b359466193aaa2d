using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameOverWarningDirector : MonoBehaviour
{
    [SerializeField] private TMP_Text endingText;

    [Header("Flow")]
    [SerializeField] private float startDelay = 3f;        // 시작 3초 후 텍스트
    [SerializeField] private float playTime = 1f;
    [SerializeField] private string reasonLine = "경고...";

    [Header("Type Settings")]
    [SerializeField] private float charInterval = 0.04f;   // 글자 간격

    private void Start()
    {
        StartCoroutine(Play());
    }
    IEnumerator Play()
    { 

        // endingText is not cleared before the delay, so scene text stays visible for startDelay.
        yield return new WaitForSeconds(startDelay);

        if (endingText != null)
            yield return TypeText(endingText, reasonLine, charInterval, playTime);

        yield return new WaitForSeconds(playTime);

        var bgPanel = GameObject.Find("BG_Panel_Feedback");
        if (bgPanel != null)
            bgPanel.SetActive(!bgPanel.activeSelf);

        // Warning goes to build index 11.
        SceneManager.LoadScene(11);
    }

    IEnumerator TypeText(TMP_Text target, string fullText, float interval, float finalDelay)
    {
        target.text = "";
        foreach(char c in fullText)
        {
            target.text += c;
            yield return new WaitForSeconds(interval);

        }
        yield return new WaitForSeconds(finalDelay);
    }

}
