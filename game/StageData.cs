using UnityEngine;

/// <summary>
/// fileName is the default name given to new assets made from the GGJ/StageData menu.
/// </summary>
[CreateAssetMenu(fileName = "Stage_01", menuName = "GGJ/StageData")]
public class StageData : ScriptableObject
{
    [Header("Day Info")]
    // 1, 2, 3... (ER Day 1, Day 2...)
    public int stageNumber;              // 패치 번호
    /// <summary>
    /// This is a count, not a range; a single value is stored.
    /// </summary>
    public int targetEntrantCount;   // 목표 출근자 수 (예: 7~10명)

    [Header("Economy Settings")]
    public int successReward = 100;
    /// <summary>
    /// Positive amount for a failure; how it is applied is decided elsewhere.
    /// </summary>
    public int failurePenalty = 50;

    /// <summary>
    /// Each probability below is a chance from 0 to 1.
    /// </summary>
    [Header("Difficulty Settings (0.0 ~ 1.0)")]
    // 사람 로봇(Human Mask) 나올 확률, 0.3이면 30% 확률로 사람 등장
    [Range(0, 1)] public float humanProb;   // 인간 등장 확률

    // 데이터 대조(Document)에서 정보가 다를 확률
    [Range(0, 1)] public float contradictProb;   // 모순 등장 확률

    // 불량품(Defective) 확률
    [Range(0, 1)] public float defectProb;       // 결함 등장 확률

    [Header("Special Event (Visuals)")]
    public bool isBlackoutDay;           // 정전 이벤트

    // 결과창 등에 출력할 신문 뉴스
    [TextArea] public string dailyNews; // 오늘의 명령/뉴스
}
