using UnityEngine;

[CreateAssetMenu(fileName = "Stage_01", menuName = "GGJ/StageData")]
public class StageData : ScriptableObject
{
    [Header("Day Info")]
    public int stageNumber;          // 1, 2, 3... (ER Day 1, Day 2...)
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

    [Header("Difficulty Settings (0.0 ~ 1.0)")]
    [Range(0, 1)] public float humanProb;   // 인간 등장 확률
    [Range(0, 1)] public float contradictProb;   // 모순 등장 확률
    [Range(0, 1)] public float defectProb;       // 결함 등장 확률

    [Header("Special Event (Visuals)")]
    public bool isBlackoutDay;       // 정전 연출 여부
    [TextArea] public string dailyNews; // 오늘의 명령/뉴스
}
