using UnityEngine;

/// <summary>
/// Reports false for the end check, so callers waiting on it never see the end.
/// </summary>
public class StoryRollingScroll : MonoBehaviour
{

    public void ResetRoll()
    {
        
    }

    public bool IsReachedEnd()
    {
       
        return false;
    }
}
