/*
 * Title-screen button handlers: the Show methods switch panels through TitleScreenSwitcher, and
 * the game buttons load or reset progress and then load the Off_GamePlay scene. The last gameplay
 * scene name is kept in PlayerPrefs so that Continue can route back to it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleUIManager : MonoBehaviour
{
    public void ShowFirst() => TitleScreenSwitcher.I.SwitchAbs((int)TitleScreenSwitcher.TitleScreen.First);
    public void ShowOption() => TitleScreenSwitcher.I.SwitchAbs((int)TitleScreenSwitcher.TitleScreen.Option);
    public void ShowSecond() => TitleScreenSwitcher.I.SwitchAbs((int)TitleScreenSwitcher.TitleScreen.Second);
    public void ShowCredit() => TitleScreenSwitcher.I.SwitchAbs((int)TitleScreenSwitcher.TitleScreen.Credit);

    public void StartGameButton()
    {
        if (GameSaveSystem.HasSave()) GlobalDataManager.Instance.LoadGame();
        else StartNewGame();
    }

    public void ContinueButton()
    {
        GlobalDataManager.Instance.LoadGame();

        string last = PlayerPrefs.GetString(GameDataKeys.LastGameplayScene, "");
        // A missing or empty stored name falls back to the teaching stage.
        if (string.IsNullOrEmpty(last)) last = "MainStage_TEACHING"; // fallback
        SetGameplaySceneName(last);

        SceneManager.LoadScene("Off_GamePlay");
    }

    public void NewGameButton()
    {
        StartNewGame();
    }

    void StartNewGame()
    {
        // Clears the save flag and the last scene first, so the previous run's scene name is not
        // reused by Continue.
        PlayerPrefs.DeleteKey(GameDataKeys.HasSave);
        PlayerPrefs.SetInt(GameDataKeys.HasSave, 0);
        PlayerPrefs.DeleteKey(GameDataKeys.LastGameplayScene);

        GlobalDataManager.Instance.StartNewGame(); // 안에서 SaveGame() 때문에 다시 생김 → 이후 덮어씀
        GameSaveSystem.DeleteSave();
        GlobalDataManager.Instance.StartNewGame();

        SceneManager.LoadScene("Off_GamePlay");
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void SetGameplaySceneName(string sceneName)
    {
        PlayerPrefs.SetString(GameDataKeys.LastGameplayScene, sceneName);
        // Written to disk immediately, so the name survives even if the app exits before
        // PlayerPrefs would flush on its own.
        PlayerPrefs.Save();
    }
}
