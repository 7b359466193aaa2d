using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Relays the settings slider to the sound manager; the value stays in the 0 to 100 range the
/// slider sends.
/// </summary>
public class SoundSettings : MonoBehaviour
{
    // Called by SettingsPopup slider. Value is 0 ~ 100.
    public void OnMasterSliderChanged(float value0to100)
    {
        if (SoundManager.I != null)
            SoundManager.I.SetMasterVolume(value0to100);
    }
}
