using UnityEngine;
using System;

/// <summary>
/// Renders a line of text into one sample buffer, one tone per character, and plays it once.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AnimalishNpcVoice : MonoBehaviour
{
    [Header("Test Line")]
    [TextArea(2, 4)]
    public string line = "삐리릭 삐리삐리… 어 삐리릭? 삐리삐리… 어?";

    [Header("Voice Tone")]
    [Range(300f, 2500f)] public float baseFreq = 1200f;
    [Range(0f, 1f)] public float volume = 0.08f;

    [Header("Animal-ish Style")]
    [Range(0f, 1f)] public float brightness = 0.65f;
    [Range(0f, 1f)] public float wobble = 0.35f;
    [Range(0f, 0.2f)] public float attack = 0.008f;
    [Range(0f, 0.3f)] public float release = 0.03f;

    [Header("Speech Timing")]
    public float unitSec = 0.06f;
    public float gapSec = 0.02f;
    public float spaceSec = 0.06f;
    public float punctuationSec = 0.12f;

    [ContextMenu("Play Line")]
    public void PlayLine()
    {
        Play(line);
    }

    public void Play(string text)
    {
        if (string.IsNullOrEmpty(text)) return;

        int sr = AudioSettings.outputSampleRate;
        // The buffer is capped at 4.5 seconds of samples; characters past that point are dropped.
        float totalSec = 4.5f; // 최대 길이(대충 넉넉하게)

        float[] data = new float[Mathf.CeilToInt(sr * totalSec)];
        int cursor = 0;

        foreach (char c in text)
        {
            // Spaces and punctuation can push the cursor past the end, and this check stops before
            // rendering beyond the buffer.
            if (cursor >= data.Length) break;

            if (c == ' ')
            {
                // Example: at 48000 Hz a 0.06 s space skips 2880 samples of silence.
                cursor += Mathf.CeilToInt(sr * spaceSec);
                continue;
            }

            if (char.IsPunctuation(c))
            {
                cursor += Mathf.CeilToInt(sr * punctuationSec);
                continue;
            }

            // 숫자/특수문자도 대충 톤으로 처리 가능 (원하면 분기 추가)
            AnimalishSfx.RenderSoundTo(data, ref cursor, (int)c, sr);
        }

        AnimalishSfx.PlayRaw(data, sr, loop: false, volume: volume);
    }

}
