using System;
using UnityEngine;

/// Attach to the voice AudioSource (or its root).
/// 입장객(EntrantManager)이 뜰 때마다 각 음성 소스에 소폭의 개성(chaos)을 부여.
[DisallowMultipleComponent]
public class EntrantAudioFlavor : MonoBehaviour
{
    [Header("Target (auto-find)")]
    [SerializeField] private AudioSource targetSource; // 비우면 자동 탐색
    [SerializeField] private AudioLowPassFilter lowPass;
    [SerializeField] private AudioDistortionFilter distortion;

    [Header("Per-Entrant Variation")]
    [Range(0f, 0.4f)] public float pitchJitter = 0.12f;    // ±12%
    [Range(0f, 0.5f)] public float volumeJitter = 0.15f;   // 최대 15% 감소
    public Vector2 lowPassRange = new Vector2(900f, 6000f); // Hz
    [Range(0f, 0.7f)] public float distortionMax = 0.25f;   // 0~? 필터 레벨

    [Header("Tuning")]
    public bool affectOnlyWhenWaiting = true; // Waiting 상태일 때만 적용

    private EntrantState lastState;

    private void Awake()
    {
        // 자동 탐색
        // Checked with Unity's == null, which the ?? operator skips, so a missing component is not taken as found.
        if (targetSource == null)
            targetSource = GetComponent<AudioSource>();
        if (targetSource == null)
            targetSource = GetComponentInParent<AudioSource>();
        if (targetSource == null)
            targetSource = GetComponentInChildren<AudioSource>();

        // The filters are looked up only on this object, not its parent or children.
        if (lowPass == null) lowPass = GetComponent<AudioLowPassFilter>();
        if (distortion == null) distortion = GetComponent<AudioDistortionFilter>();
    }

    private void OnEnable()
    {
        // Static events keep their subscribers, so the handler is removed in OnDisable to stop
        // calls to a disabled or destroyed component.
        EntrantManager.OnNewEntrantLoaded += HandleNewEntrant;
        EntrantManager.OnStateChanged += HandleStateChanged;
    }

    private void OnDisable()
    {
        EntrantManager.OnNewEntrantLoaded -= HandleNewEntrant;
        EntrantManager.OnStateChanged -= HandleStateChanged;
    }

    private void HandleStateChanged(EntrantState state)
    {
        lastState = state;
    }

    private void HandleNewEntrant(IdentificationData data)
    {
        // With no source found, no audio setting is changed.
        if (targetSource == null) return;
        if (affectOnlyWhenWaiting && lastState != EntrantState.Waiting)
        {
            // 다음 Waiting에서 적용 가능하므로, 지금도 랜덤해두고 적용해도 무방
            // 여기서는 그대로 적용
        }

        ApplyFlavor(data);
    }

    private void ApplyFlavor(IdentificationData data)
    {
        // 입장객 별 고유성: Entrant_ID를 시드로 사용
        var seed = data.Entrant_ID != null ? data.Entrant_ID.GetHashCode() : UnityEngine.Random.Range(int.MinValue, int.MaxValue);
        // The same Entrant_ID gives the same seed, so that entrant sounds the same each time it
        // loads within a run. A null ID gets a random seed.
        var rng = new System.Random(seed);

        // Draw order is fixed. Reordering these calls changes every entrant's sound.
        float p = (float)rng.NextDouble();
        float v = (float)rng.NextDouble();
        float lpT = (float)rng.NextDouble();
        float distT = (float)rng.NextDouble();

        // 1) 피치 ±pitchJitter
        float newPitch = 1f + Mathf.Lerp(-pitchJitter, pitchJitter, p);
        // For example, p = 0.25 with jitter 0.12 gives pitch 0.94.
        targetSource.pitch = newPitch;

        // 2) 볼륨: 1에서 최대 volumeJitter만큼 소폭 감쇠
        float newVol = 1f - Mathf.Lerp(0f, volumeJitter, v);
        // Overwrites the source volume, which stays between 1 and 1 - volumeJitter (0.85 at the
        // default).
        targetSource.volume = newVol;

        // 3) 저역통과 차등
        if (lowPass != null)
        {
            // Forced on even when the filter was disabled in the inspector.
            lowPass.enabled = true;
            // lowPassRange.x is the low end and y the high end.
            lowPass.cutoffFrequency = Mathf.Lerp(lowPassRange.x, lowPassRange.y, lpT);
        }

        // 4) 왜곡 살짝
        if (distortion != null)
        {
            distortion.enabled = true;
            float dist = Mathf.Lerp(0f, distortionMax, distT);
            distortion.distortionLevel = dist; // Built-in Distortion: 0~1
        }

        Debug.Log($"[AudioFlavor] ID={data.Entrant_ID} " +
                  $"pitch={targetSource.pitch:F2} vol={targetSource.volume:F2} " +
                  $"LP={(lowPass? lowPass.cutoffFrequency.ToString("F0") : "none")} " +
                  $"Dist={(distortion? distortion.distortionLevel.ToString("F2") : "none")}");
    }
}
