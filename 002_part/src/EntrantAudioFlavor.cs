using UnityEngine;

[DisallowMultipleComponent]
public class EntrantAudioFlavor : MonoBehaviour
{
    [Header("Per-Entrant Variation")]
    [Range(0f, 0.4f)] public float pitchJitter   = 0.12f;
    [Range(0f, 0.5f)] public float volumeJitter  = 0.25f;
    /// <summary>
    /// x is the cutoff at the start of the range and y the one at the end, so the range runs
    /// downward from 22000 to 4500.
    /// </summary>
    public Vector2 lowPassRange = new Vector2(22000f, 4500f);
    [Range(0f, 0.7f)] public float distortionMax = 0.35f;

    [Header("Tuning")]
    public bool affectOnlyWhenWaiting = true;
}
