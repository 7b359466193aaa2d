using UnityEngine;

/// <summary>
/// Stores whether the story has been seen as a PlayerPrefs flag of 1 or 0; a missing key counts as
/// not seen.
/// </summary>
public static class StoryProgress
{
    public static bool HasSeenStory()
    {
        return PlayerPrefs.GetInt(GameDataKeys.StorySeen, 0) == 1;
    }

    public static void MarkStorySeen()
    {
        // SetInt alone is not flushed to disk until PlayerPrefs saves.
        PlayerPrefs.SetInt(GameDataKeys.StorySeen, 1);
    }

    public static void ResetStorySeen()
    {
        PlayerPrefs.SetInt(GameDataKeys.StorySeen, 0);
    }
}
