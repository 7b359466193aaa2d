using UnityEngine;

/// <summary>
/// Not persistent. Instance is overwritten by whichever StageManager wakes last.
/// </summary>
public partial class StageManager : MonoBehaviour
{
    public static StageManager Instance { get; private set; }

    // [추가됨] 총 스테이지 수와 현재 스테이지 번호
    public int maxStageCount = 10;
    public int currentStageIndex = 0;

    public int MaxDay => maxStageCount;
    /// <summary>
    /// 1-based day taken from the 0-based index.
    /// </summary>
    public int CurrentDay => currentStageIndex + 1;

    // 현재 스테이지 내부 진행 상황
    public int currentTargetCount = 5;
    public int processedCount = 0;
    public bool isDayEnded = false;

    void Awake()
    {
        Instance = this;
        if (GlobalDataManager.Instance != null) currentStageIndex = GlobalDataManager.Instance.currentStageIndex;
    }

    // 예지몽 스킬용 함수
    public int GetHumanCountToday()
    {
        // 남은 인원의 20% 정도가 인간이라고 가정
        return Mathf.RoundToInt((currentTargetCount - processedCount) * 0.2f);
    }

    public void AddProcessedCount()
    {
        processedCount++;

        // Uses >= so the day still ends if the count overshoots the target.
        if (processedCount >= currentTargetCount)
        {
            if (!isDayEnded && GlobalDataManager.Instance != null) GlobalDataManager.Instance.CompleteDay();
            isDayEnded = true;
        }
    }
}
