using UnityEngine;

/// <summary>
/// Stored in PlayerPrefs as 1 or 0. A missing key reads as unseen, and Save flushes to disk at
/// once.
/// Stores whether the story has been seen as a PlayerPrefs flag of 1 or 0; a missing key counts as
/// not seen.
/// </summary>
public static class StoryProgress
{
    private const string KEY_HAS_SEEN_STORY = "HAS_SEEN_STORY";

    public static bool HasSeenStory()
    {
        return PlayerPrefs.GetInt(KEY_HAS_SEEN_STORY, 0) == 1;
    }

    public static void MarkStorySeen()
    {
        // SetInt alone is not flushed to disk until PlayerPrefs saves.
        PlayerPrefs.SetInt(KEY_HAS_SEEN_STORY, 1);
        PlayerPrefs.Save();
    }

    public static void ResetStorySeen()
    {
        PlayerPrefs.SetInt(KEY_HAS_SEEN_STORY, 0);
        PlayerPrefs.Save();
    }
}
