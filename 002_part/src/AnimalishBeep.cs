using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a two-tone chirp pattern and plays it through AnimalishSfx for inspector testing.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AnimalishBeep : MonoBehaviour
{
    [Header("Beep Tone")]
    [Range(200f, 3000f)] public float baseFreq = 1200f;
    [Range(0f, 1f)] public float volume = 0.08f;

    [Header("Style (Animal Crossing-ish)")]
    [Range(0f, 1f)] public float brightness = 0.65f;
    [Range(0f, 1f)] public float wobble = 0.35f;
    [Range(0f, 0.2f)] public float attack = 0.008f;
    [Range(0f, 0.3f)] public float release = 0.03f;

    [Header("Pattern: '삐리삐리 삐리리리리'")]
    public float unitSec = 0.055f;
    public float gapSec = 0.05f;
    public int trillCount = 10;

    [ContextMenu("Play Test Beep")]
    public void PlayTest()
    {
        var seq = new List<Note>();

        // 삐리
        seq.Add(new Note(baseFreq, unitSec));
        seq.Add(new Note(Gap(), gapSec));
        // The second tone of each pair sits at 1.25 times the base; with 1200 Hz that is 1500 Hz.
        seq.Add(new Note(baseFreq * 1.25f, unitSec));

        // Gaps are notes at 0 Hz, so their length adds silence between tones.
        seq.Add(new Note(Gap(), gapSec));

        // 삐리
        seq.Add(new Note(baseFreq, unitSec));
        seq.Add(new Note(Gap(), gapSec));
        seq.Add(new Note(baseFreq * 1.25f, unitSec));

        seq.Add(new Note(Gap(), gapSec));

        // 뜨릴
        for (int i = 0; i < trillCount; i++)
        {
            // Even trill steps use the base pitch and odd ones the raised pitch; each lasts 0.75
            // of gapSec, 0.0375 s at the default.
            float f = (i % 2 == 0) ? baseFreq : baseFreq * 1.25f;
            seq.Add(new Note(f, gapSec * 0.75f));
        }

        seq.Add(new Note(Gap(), gapSec));

        StartCoroutine(AnimalishSfx.PlaySequence(seq, volume, brightness, wobble, attack, release));
    }

    float Gap()
        {
            return 0f;
        }
}
