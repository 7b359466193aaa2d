using UnityEngine;

/// <summary>
/// Forwards a UI click to the shared sound manager, doing nothing when no manager instance exists.
/// </summary>
public class ButtonClickSound : MonoBehaviour
{
    public void PlayClick()
    {
        if (SoundManager.I != null)
            SoundManager.I.PlayClick();
    }

}
