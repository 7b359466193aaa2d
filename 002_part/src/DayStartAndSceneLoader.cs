using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the last gameplay scene in PlayerPrefs, defaulting to the teaching stage, then loads the
/// notice scene.
/// </summary>
public class DayStartAndSceneLoader : MonoBehaviour
{
    private string nextSceneName;

    public void StartDayBySiren()
    {
        string last = PlayerPrefs.GetString(
            GameDataKeys.LastGameplayScene,
            "MainStage_TEACHING"
        );

        // Writing back the value guarantees the key exists for later reads, even on a first run.
        PlayerPrefs.SetString(GameDataKeys.LastGameplayScene, last);
        PlayerPrefs.Save();

        SceneManager.LoadScene("NoticeScene");
    }
}
