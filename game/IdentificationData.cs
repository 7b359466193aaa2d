using System;

/// <summary>
/// Per-entrant record read by the remote, the scanner and the decision logic; Actual fields are the
/// truth, Entrant and Document fields are what is presented.
/// </summary>
[Serializable]
public class IdentificationData
{
    public string Entrant_ID;     // 유입자가 가져온 ID 카드
    public string Actual_ID;      // 실제 DB에 있는 정답 ID (불일치 시 다름)

    public string Entrant_PW;
    public string Actual_PW;

    public float Temperature;
    public MachineSoundType Actual_Sound; // 실제 기계 소리 (Normal, Noisy, Heartbeat)

    public CaptchaResult Actual_Captcha; // 캡차 통과/실패 여부
    public float CaptchaTime;

    // 시각적인 극도의 일치 판단을 위해 문서와 실제 인덱스를 분리
    public int Actual_HeadIndex;   // 실제 눈앞에 서 있는 유입자의 머리
    public int Document_HeadIndex; // 서류(장부)에 기재된 머리 모양
    public int Actual_BodyIndex;   // 실제 눈앞에 서 있는 유입자의 몸
    public int Document_BodyIndex; // 서류(장부)에 기재된 몸 모양

    public bool IsHumanMask;       // 진짜 인간인가?
    /// <summary>
    /// Set independently of the visual check. The tutorial uses it for a serial mismatch.
    /// </summary>
    public bool HasContradiction;  // 서류 정보와 실제 정보가 다른가? (불일치)
    public bool IsDefective;       // 로봇 내부 결함으로 인해 정상 인간도 캡차가 실패하는 경우?
    public bool HasStain;

    /// <summary>
    /// Computed on each read and not serialized. It is true when either printed index differs from
    /// the actual one.
    /// True when either the head or the body index differs from the document, independent of
    /// HasContradiction.
    /// </summary>
    public bool HasVisualContradiction
    {
        get
        {
            return (Actual_HeadIndex != Document_HeadIndex) ||
                   (Actual_BodyIndex != Document_BodyIndex);
        }
    }
}
