using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the fixed tutorial entrants, handed out once each in order.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance { get; private set; }

    // 튜토리얼 전용 입장객 리스트
    public List<IdentificationData> tutorialEntrants = new List<IdentificationData>();
    private int currentTutorialIndex = 0;

    private void Awake()
    {
        // Whichever instance wakes last becomes Instance.
        Instance = this;
        InitializeTutorialData();
    }

    private void InitializeTutorialData()
    {
        tutorialEntrants.Clear();

        // 1단계 ~ 3단계: 정상, 불일치, 불량품
        tutorialEntrants.Add(CreateData(0, 0, "KB-2541-FL", 32.5f, MachineSoundType.Normal, false, false)); // 정상
        IdentificationData id2 = CreateData(1, 1, "ZT-4052-MP", 33.0f, MachineSoundType.Normal, false, true); // 불일치
        // Only Actual_ID is overridden, so it no longer matches Entrant_ID for this entrant.
        id2.Actual_ID = "KB-9999-XX"; // 정확한 ID는 9999-XX
        tutorialEntrants.Add(id2);
        tutorialEntrants.Add(CreateData(2, 2, "VN-1938-QR", 41.5f, MachineSoundType.Normal, true, false)); // 불량품 (과열)

        // 4단계: "사람" 등장!
        IdentificationData humanData = CreateData(0, 1, "SN-0000-ZZ", 36.5f, MachineSoundType.Heartbeat, false, false);
        humanData.IsHumanMask = true; // 사람 함정
        tutorialEntrants.Add(humanData);

        // 5단계: "자격 미달" 등장
        IdentificationData captchaData = CreateData(3, 3, "CP-7788-RZ", 31.0f, MachineSoundType.Normal, false, false);
        captchaData.Actual_Captcha = CaptchaResult.Unknown; // 판독 불가
        tutorialEntrants.Add(captchaData);
    }

    /// <summary>
    /// Document indices copy the actual ones, so tutorial entrants never have a visual
    /// contradiction. Captcha is always Pass unless changed afterwards.
    /// </summary>
    private IdentificationData CreateData(int h, int b, string id, float t, MachineSoundType s, bool d, bool c)
    {
        return new IdentificationData
        {
            Actual_HeadIndex = h,   // 진짜 머리
            Document_HeadIndex = h, // 문서 머리
            Actual_BodyIndex = b,   // 진짜 몸통
            Document_BodyIndex = b, // 문서 몸통
            Actual_ID = id, // 셔터 밖에 보이는 아이디
            Entrant_ID = id, // 튜토리얼에서 키보드로 쳐서 입력해야 하는건 같은 아이디.
            Temperature = t,
            Actual_Sound = s,
            IsDefective = d, // 불량품 트릭용
            HasContradiction = c, // 데이터 대조 트릭용
            Actual_Captcha = CaptchaResult.Pass // 캡차 합격 트릭용
        };
    }

    // JudgmentManager나 UI에서 현재 튜토리얼 입장객 데이터를 가져가는 함수
    public IdentificationData GetNextTutorialData()
    {
        if (currentTutorialIndex < tutorialEntrants.Count)
        {
            // Returns the current entrant and then advances. Once every entrant has been taken it
            // returns null.
            return tutorialEntrants[currentTutorialIndex++];
        }
        return null; // 튜토리얼 종료
    }

    public bool IsTutorialFinished()
    {
        // True once the last entrant has been taken, whether or not it has been judged.
        return currentTutorialIndex >= tutorialEntrants.Count;
    }
}
