using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The finish, skip and close actions perform no work; PauseMode lists the pause styles.
/// </summary>
public class StoryCanvasToggle : MonoBehaviour
{
    
    public void FinishStory()
    {
        
    }

    public void SkipStory()
    {
        
    }

    public void CloseStoryWithoutSaving()
    {
        

       
    }

    public enum PauseMode
    {
        DisableGameRoot,
        DisableScriptsOnly,
        TimeScaleZero
    }
}
