using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays short cues by name through one AudioSource; the settings slider sets its volume.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager I { get; private set; }

    [System.Serializable]
    public class Sound
    {
        public string name;   // Play에 넘기는 이름 (예: "remote_select")
        public AudioClip clip;
    }

    [Header("Sounds")]
    public AudioSource sfxSource;
    public List<Sound> sounds = new List<Sound>();

    void Awake()
    {
        if (I == null)
        {
            I = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Play(string name)
    {
        // An unregistered name plays nothing.
        foreach (var s in sounds)
        {
            if (s.name == name)
            {
                sfxSource.PlayOneShot(s.clip);
                return;
            }
        }
    }

    // Value is 0 ~ 100, as the settings slider sends it.
    public void SetMasterVolume(float value0to100)
    {
        sfxSource.volume = value0to100 / 100f;
    }
}
