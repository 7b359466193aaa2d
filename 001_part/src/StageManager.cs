using UnityEngine;

/// <summary>
/// Not persistent. Instance is overwritten by whichever StageManager wakes last.
/// </summary>
public class StageManager : MonoBehaviour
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
    }

    public IdentificationData GenerateEntrantData()
    {
        bool isHuman = Random.value < 0.15f; // 15% 확률로 인간

        // --- 1. ID 생성 로직 ---
        string region = isHuman ? "SN" : new string[] { "KB", "ZT", "RX", "VN" }[Random.Range(0, 4)];
        // The integer Random.Range excludes its max, so the year runs 15 to 25. For example,
        // "KB-2011-FL" for a machine. Humans always get SN and ZZ.
        string year = Random.Range(15, 26).ToString("D2");
        string suffix = isHuman ? "ZZ" : "FL";
        string id = $"{region}-{year}11-{suffix}";

        // --- 2. 외형(머리/몸) 랜덤 매칭 ---
        int headIndex = Random.Range(0, 4);
        int bodyIndex = Random.Range(0, 4);

        // --- 3. 캡챠 시간 설정 (40% 빠름, 40% 중간, 20% 느림) ---
        float captchaT;
        float rand = Random.value;

        if (rand < 0.4f)
        {
            captchaT = 1.0f; // FASTEST (0.4)
        }

        else if (rand < 0.8f)
        {
            // The float Random.Range includes both ends: 2.0 to 3.1.
            captchaT = Random.Range(2.0f, 3.1f);
        }
        else
        {
            captchaT = 5.0f; // SLOWEST
        }

        // --- 4. 데이터 생성 및 반환 ---
        var data = new IdentificationData
        {
            Entrant_ID = id,
            Actual_ID = id,

            Actual_HeadIndex = headIndex,
            Document_HeadIndex = headIndex,
            Actual_BodyIndex = bodyIndex,
            Document_BodyIndex = bodyIndex,

            Temperature = isHuman ? 36.5f : 32.0f,
            Actual_Sound = isHuman ? MachineSoundType.Heartbeat : MachineSoundType.Hum,

            Actual_Captcha = CaptchaResult.Pass,
            CaptchaTime = captchaT
        };

        // 인간이라면 생체 마스크 ON
        if (isHuman)
        {
            data.IsHumanMask = true;
        }

        return data;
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
            isDayEnded = true;
        }
    }
}
