using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;

/// <summary>
/// Persistent singleton that stops time for the bankruptcy cutscene and returns to the title.
/// </summary>
public class EndingManager : MonoBehaviour
{
    public static EndingManager Instance { get; private set; }

    public static event Action OnBankruptcyWarning;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    

    IEnumerator BankruptcySequence()
    {
        // The wait is a single frame, which still passes at timeScale 0, then the title scene
        // loads.
        Time.timeScale = 0f;

        Debug.Log("[Ending] 도산! 사장실 게임오버 컷씬");
        yield return null;

        // 타이틀로
        SceneManager.LoadScene("GameTitle");
    }
}
