using UnityEngine;

/// <summary>
/// Plays a string as one tone per character, with pauses for spaces and punctuation.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AnimalishNpcVoice : MonoBehaviour
{
    [Header("Test Line")]
    [TextArea(2,4)] public string line = "안녕! 오늘도 좋은 하루야.";

    [Header("Voice Tone")]
    [Range(300f, 2500f)] public float baseFreq = 1100f;
    [Range(0f, 1f)] public float volume = 0.12f;

    [Header("Animal-ish Style")]
    [Range(0f, 1f)] public float brightness = 0.28f;
    [Range(0f, 1f)] public float wobble = 0.06f;
    [Range(0f, 0.2f)] public float attack = 0.010f;
    [Range(0f, 0.3f)] public float release = 0.050f;

    [Header("Speech Timing")]
    public float unitSec = 0.055f; // 음절 길이
    public float gapSec = 0.012f;  // 음절 간 쉼
    public float spaceSec = 0.080f; // " " 쉼
    public float punctuationSec = 0.120f; // . ! ? , 쉼표/마침표

    private AudioSource _src;

    private void Awake()
    {
        _src = GetComponent<AudioSource>();
        _src.playOnAwake = false;
        _src.spatialBlend = 0f;
    }

    [ContextMenu("Play Line")]
    public void PlayLine()
    {
        Play(line);
    }

    /// <summary>
    /// 문자열 하나를 듀얼 톤으로 "음절처럼" 재생
    /// </summary>
    public void Play(string text)
    {
        if (string.IsNullOrEmpty(text)) return;

        int sr = AudioSettings.outputSampleRate;

        // 대략 길이 계산(넉넉하게)
        float estSec = 0f;
        // Uses the same per-character timing as the playback loop.
        foreach (char ch in text)
        {
            if (ch == ' ') estSec += spaceSec;
            else if (IsPunctuation(ch)) estSec += punctuationSec;
            else estSec += unitSec + gapSec;
        }
        // Extra slack covers per-tone rounding up. For example, "hi!" gives 2×0.067 + 0.12 + 0.2 =
        // 0.454 s.
        estSec += 0.20f; // 여유

        int totalSamples = Mathf.CeilToInt(estSec * sr);
        float[] data = new float[totalSamples];
        int cursor = 0;

        // 단어 문자 -> 피치 매핑 함수
        float CharToFreq(char ch)
        {
            // 간단한 해시: 문자 코드를 0..1로 정규화해서 주파수 매핑
            float t = (Mathf.Abs(ch % 17 - 8) / 8f); // 0..1
            // baseFreq를 기준으로 조옮김 비율을 완만하게: 0.78배 ~ 1.18배
            return baseFreq * Mathf.Lerp(0.78f, 1.18f, t);
        }

        // 쉼 추가
        void AddSilence(float sec)
        {
            int N = Mathf.CeilToInt(sec * sr);
            cursor = Mathf.Min(cursor + N, data.Length);
        }

        // 톤 추가(합성 버퍼에 누적)
        void AddTone(float freq, float durSec)
        {
            int N = Mathf.CeilToInt(durSec * sr);
            // Writes are capped at the buffer end if the estimate runs short.
            for (int n = 0; n < N && cursor < data.Length; n++, cursor++)
            {
                float t = (float)n / sr;
                float vib = 1f + wobble * Mathf.Sin(2f * Mathf.PI * 7.00f * t);
                float s1 = Mathf.Sin(2f * Mathf.PI * freq * vib * t);
                float s2 = Mathf.Sin(2f * Mathf.PI * (freq * 2f) * t) * 0.12f;
                float s3 = Mathf.Sin(2f * Mathf.PI * (freq * 3f) * t) * 0.05f;
                float tone = Mathf.Lerp(s1, s1 + s2 + s3, brightness);

                // ADSR 간단 엔벨롭
                float env = 1f;
                if (attack > 0f && t < attack) env = t / attack;
                float total = durSec, rel = release;
                // When attack and release overlap on a short tone, release takes precedence.
                if (rel > 0f && t > (total - rel)) env = Mathf.Clamp01((total - t) / rel);

                data[cursor] += tone * env * volume;
            }
        }

        // 문자열 → 음절(톤) 순회
        foreach (char ch in text)
        {
            // Space is tested before punctuation and gets its own pause length.
            if (ch == ' ')
            {
                AddSilence(spaceSec);
                continue;
            }
            if (IsPunctuation(ch))
            {
                // Punctuation adds only its pause, with no extra gap after it.
                AddSilence(punctuationSec);
                // 마침표/물음표/느낌표는 "톤" 없이 잠깐 쉼만
                continue;
            }

            // 숫자/특수문자도 대충 톤으로 처리 가능 (원하면 분기 추가)
            // The same character always gets the same pitch. ch % 17 gives 0..16, and |x-8|/8 maps
            // that to 0..1. For example, 'A' (65) gives 14, then 0.75, then baseFreq × 1.08.
            float f = CharToFreq(ch);
            AddTone(f, unitSec);
            AddSilence(gapSec);
        }

        // 클리핑 방지
        for (int i = 0; i < data.Length; i++)
            data[i] = Mathf.Clamp(data[i], -0.9f, 0.9f);

        var clip = AudioClip.Create("NpcBeepLine", totalSamples, 1, sr, false);
        clip.SetData(data, 0);

        // Stopped before the swap so lines never overlap on this source.
        _src.Stop();
        // The previous line's clip was made here too; it is released so clips do not pile up.
        if (_src.clip != null) Destroy(_src.clip);
        _src.clip = clip;
        _src.Play();
    }

    private static bool IsPunctuation(char c)
    {
        // Characters not listed here, including newlines, are voiced as tones.
        return c == '.' || c == '!' || c == '?' || c == ',' || c == '…' || c == '~';
    }
}
