using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AnimalishBeep : MonoBehaviour
{
    [Header("Beep Tone")]
    [Range(200f, 3000f)] public float baseFreq = 1100f;
    [Range(0f, 1f)] public float volume = 0.15f;

    [Header("Style (Animal Crossing-ish)")]
    [Range(0f, 1f)] public float brightness = 0.35f; // 배음
    [Range(0f, 1f)] public float wobble = 0.08f;     // 비브라토
    [Range(0f, 0.2f)]  public float attack = 0.010f;
    [Range(0f, 0.3f)]  public float release = 0.050f;

    [Header("Pattern: '삐리삐리 삐리리리리'")]
    public float unitSec = 0.12f;  // 짧은 단위음 길이
    public float gapSec = 0.03f;   // 짧은 쉼
    public int trillCount = 5;     // 끝의 ‘리’ 반복 횟수
    private AudioSource _src;

    private void Awake()
    {
        _src = GetComponent<AudioSource>();
        _src.playOnAwake = false;
        _src.spatialBlend = 0f; // 2D
    }

    [ContextMenu("Play Test Beep")]
    public void PlayTest()
    {
        // 리듬은 ‘삐(기준) 리(조금 더 낮음) 삐(기준) 리(조금 더 낮음) 삐리...’ 식으로 구성
        // 마지막은 가까운 두 음을 빠르게 반복 → “리리리리”
        float beepFreq = baseFreq;            // 기준음
        float riFreq = baseFreq * 0.75f;      // 낮음(비율 예시)
        float trillFreqA = baseFreq * 0.90f;  // 끝단 두 음 (가깝게)
        float trillFreqB = baseFreq * 0.78f;

        // Using the output rate lets the clip play at the intended pitch.
        int sr = AudioSettings.outputSampleRate;
        // 총 샘플 길이 계산(여유 넉넉히)
        int totalSamples = Mathf.CeilToInt(((unitSec + gapSec) * 4 + (unitSec + gapSec) * 1 + (unitSec + gapSec) * trillCount) * sr);
        // Sized for five tones plus trillCount tones, each followed by a gap. For example, 0.15 s
        // × 10 at 48000 Hz gives 72000 samples.
        float[] data = new float[totalSamples];
        int cursor = 0;

        // 톤 추가 함수
        void AddTone(float freq, float durSec)
        {
            int N = Mathf.CeilToInt(durSec * sr);
            // Writing stops at the buffer end, so rounding overrun trims the last tone instead of
            // throwing.
            for (int n = 0; n < N && cursor < data.Length; n++, cursor++)
            {
                // t restarts at zero for each tone, so vibrato and envelope restart per note.
                float t = (float)n / sr;
                // 비브라토(wobble)
                float vib = 1f + wobble * Mathf.Sin(2f * Mathf.PI * 7.00f * t);
                // 기본 사인 + 짧은 배음(밝기)
                float s1 = Mathf.Sin(2f * Mathf.PI * freq * vib * t);
                float s2 = Mathf.Sin(2f * Mathf.PI * (freq * 2f) * t) * 0.15f;
                float s3 = Mathf.Sin(2f * Mathf.PI * (freq * 3f) * t) * 0.06f;
                // Brightness 0 gives a pure sine. At 1 the full harmonic mix is added.
                float tone = Mathf.Lerp(s1, s1 + s2 + s3, brightness);

                // ADSR 간단 엔벨로프
                float env = 1f;
                float atk = attack;
                float rel = release;
                float total = durSec;
                if (atk > 0f && t < atk) env = t / atk;
                // On a tone shorter than attack plus release, the release value overrides the
                // attack ramp.
                if (rel > 0f && t > (total - rel)) env = Mathf.Clamp01((total - t) / rel);

                data[cursor] += tone * env * volume; // 누적 덧셈(합성)
            }
        }

        // 쉼 추가
        void AddGap()
        {
            int N = Mathf.CeilToInt(gapSec * sr);
            // A gap only moves the cursor, so the skipped samples stay zero, which is silence.
            cursor = Mathf.Min(cursor + N, data.Length);
        }

        // 패턴: 삐 리 삐 리 삐(ii, ii, i)
        AddTone(beepFreq, unitSec); AddGap();
        AddTone(riFreq, unitSec); AddGap();
        AddTone(beepFreq, unitSec); AddGap();
        AddTone(riFreq, unitSec); AddGap();
        AddTone(beepFreq, unitSec); AddGap();

        // 마지막 리리리리리: 가까운 두 음 빠르게 번갈아
        for (int i = 0; i < trillCount; i++)
        {
            // Even steps use the higher of the two close notes.
            float f = (i % 2 == 0) ? trillFreqA : trillFreqB;
            AddTone(f, unitSec);
            AddGap();
        }

        // 클리핑 방지(간단하게 소프트 클램프)
        for (int i = 0; i < data.Length; i++)
            data[i] = Mathf.Clamp(data[i], -0.9f, 0.9f);

        var clip = AudioClip.Create("AnimalishBeep", totalSamples, 1, sr, false);
        clip.SetData(data, 0);

        // Stopped before the swap, so a new beep cuts off one still playing.
        _src.Stop();
        _src.clip = clip;
        _src.Play();
    }
}
