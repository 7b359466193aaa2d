using UnityEngine;

[System.Serializable]
public class IdentificationData
{
    public string Entrant_ID;
    public string Actual_ID;
    public string Entrant_PW;
    public string Actual_PW;

    public float Temperature;
    public MachineSoundType Actual_Sound;
    public CaptchaResult Actual_Captcha;
    public float CaptchaTime;

    // 시각적인 극도의 일치 판단을 위해 문서와 실제 인덱스를 분리
    public int Actual_HeadIndex;      // 실제 머리 (스토리지 및 작업대 렌더링용)
    public int Document_HeadIndex;    // 문서에 인쇄된 머리 (작업대에만 렌더링용)

    public int Actual_BodyIndex;
    public int Document_BodyIndex;    // 문서에 인쇄된 몸통

    public bool IsHumanMask;

    /// <summary>
    /// Computed on each read and not serialized. It is true when either printed index differs from
    /// the actual one.
    /// </summary>
    public bool HasVisualContradiction => Document_HeadIndex != Actual_HeadIndex || Document_BodyIndex != Actual_BodyIndex;
    /// <summary>
    /// Set independently of the visual check. The tutorial uses it for a serial mismatch.
    /// </summary>
    public bool HasContradiction;
    public bool IsDefective;
    public bool HasStain;
}
