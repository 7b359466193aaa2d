using UnityEngine;

/// <summary>
/// fileName is the default name given to new assets made from the GGJ/StageData menu.
/// </summary>
[CreateAssetMenu(fileName = "Stage_01", menuName = "GGJ/StageData")]
public class StageData : ScriptableObject
{
    [Header("Day Info")]
    public int stageNumber;              // 패치 번호
    public int targetEntrantCount;

    [Header("Economy Settings")]
    public int successReward;
    public int failurePenalty;

    /// <summary>
    /// Each probability below is a chance from 0 to 1.
    /// </summary>
    [Header("Difficulty Settings (0.0 ~ 1.0)")]
    // 사람 로봇(Human Mask) 나올 확률, 0.3이면 30% 확률로 사람 등장
    [Range(0f, 1f)] public float humanProb;

    // 데이터 대조(Document)에서 정보가 다를 확률
    [Range(0f, 1f)] public float contradictProb;

    // 불량품(Defective) 확률
    [Range(0f, 1f)] public float defectProb;

    [Header("Special Event (Visuals)")]
    public bool isBlackoutDay;           // 정전 이벤트

    // 결과창 등에 출력할 신문 뉴스
    [TextArea]
    public string dailyNews;
}
