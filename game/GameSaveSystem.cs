using System.IO;
using UnityEngine;

/// <summary>
/// Reads and writes GameData as SaveFile.json under persistentDataPath.
/// </summary>
public static class GameSaveSystem
{
    private static string savePath => Path.Combine(Application.persistentDataPath, "SaveFile.json");

    public static bool HasSave() => File.Exists(savePath);

    public static void Save(GameData data)
    {
        string json = JsonUtility.ToJson(data, true);
        File.WriteAllText(savePath, json);
    }

    /// <summary>
    /// A broken file throws here; GlobalDataManager.LoadGame catches it and starts a new game.
    /// </summary>
    public static GameData Load()
    {
        string json = File.ReadAllText(savePath);
        Debug.Log($"저장 파일 위치: {savePath}");
        return JsonUtility.FromJson<GameData>(json);
    }

    public static void DeleteSave()
    {
        File.Delete(savePath);
    }
}
