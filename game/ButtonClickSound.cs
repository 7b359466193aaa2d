/*
 * Plays an assigned click clip through an assigned AudioSource whenever PlayClick is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonClickSound : MonoBehaviour
{
    [Header("Sound")]
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip clickClip;

    public void PlayClick()
    {
        if (audioSource == null || clickClip == null) return;
        // PlayOneShot lets rapid clicks overlap without stopping whatever clip the source is
        // already playing.
        audioSource.PlayOneShot(clickClip);
    }
}
