/// <summary>
/// PlayerPrefs keys used by the title screen.
/// </summary>
public static class GameDataKeys
{
    public const string LastGameplayScene = "LastGameplayScene";
    public const string HasSave = "HasSave";
}
