using UnityEngine;

/// <summary>
/// Tracks the day index and generates entrant data from the probabilities set on EntrantManager.
/// Not persistent. Instance is overwritten by whichever StageManager wakes last.
/// </summary>
public class StageManager : MonoBehaviour
{
    public static StageManager Instance { get; private set; }

    // 총 스테이지 수와 현재 스테이지 번호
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

    public IdentificationData GenerateEntrantData()
    {
        // 현재 설정된 "현재 확률" 변수에서 데이터 가져오기
        float currentHumanProb = EntrantManager.Instance.humanProb;
        float currentContradictProb = EntrantManager.Instance.contradictProb;
        float currentDefectProb = EntrantManager.Instance.defectProb;

        // 1. 인간/로봇 판정 (Human vs Robot)
        bool isHuman = UnityEngine.Random.value < currentHumanProb;

        // 2. 시각적 모순 판정 (Visual Contradiction)
        bool isContradictory = UnityEngine.Random.value < currentContradictProb;

        // --- 1. ID 생성 로직 ---
        string region = isHuman ? "SN" : new string[] { "KB", "ZT", "RX", "VN" }[Random.Range(0, 4)];
        // The integer Random.Range excludes its max, so the year runs 15 to 25. For example,
        // "KB-2011-FL" for a machine. Humans always get SN and ZZ.
        string year = Random.Range(15, 26).ToString("D2");
        string suffix = isHuman ? "ZZ" : "FL";
        string id = $"{region}-{year}11-{suffix}";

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

            Actual_Sound = isHuman ? MachineSoundType.Heartbeat : MachineSoundType.Normal,

            CaptchaTime = captchaT
        };

        // 인간이라면 생체 마스크 ON
        if (isHuman)
        {
            data.IsHumanMask = true;
        }

        // 3. 안구 스캔 - 예전에는 한사람 한명에 ID카드 존재했는데 수량 늘어나면서 서류에는 단순 숫자만 적혀있다는 점을 활용
        int sharedRandomId = Random.Range(10000, 99999); // 5자리 수

        // 아이디 & 패스워드
        string randomPWsuffix = "_PW";
        data.Actual_PW = sharedRandomId + randomPWsuffix;
        data.Entrant_PW = data.Actual_PW;

        // 3. 시각적 데이터 생성 (Head vs Body Matrix)
        int totalHeads = EntrantManager.Instance.headSprites.Length;
        int totalBodies = EntrantManager.Instance.bodySprites.Length;

        if (isContradictory)
        {
            // [비정상 로봇]
            data.Actual_HeadIndex = UnityEngine.Random.Range(0, totalHeads);
            // Shifting by one with wraparound guarantees a mismatch when there are two or more
            // sprites; with one sprite the indexes stay equal.
            data.Document_HeadIndex = (data.Actual_HeadIndex + 1) % totalHeads;

            data.Actual_BodyIndex = UnityEngine.Random.Range(0, totalBodies);
            data.Document_BodyIndex = (data.Actual_BodyIndex + 1) % totalBodies;
        }
        else
        {
            // [이하는 정상 인간 또는 정상 로봇]
            int headIdx = UnityEngine.Random.Range(0, totalHeads);
            data.Actual_HeadIndex = headIdx;
            data.Document_HeadIndex = headIdx;

            int bodyIdx = UnityEngine.Random.Range(0, totalBodies);
            data.Actual_BodyIndex = bodyIdx;
            data.Document_BodyIndex = bodyIdx;
        }

        // 4. 불량 확률?
        data.IsDefective = UnityEngine.Random.value < currentDefectProb;

        // 나머지지
        if (data.IsHumanMask)
        {
            // [인간] 정상 온도
            data.Temperature = 36 + (UnityEngine.Random.value * 1.5f);

            // 캡차 통과 여부
            // A defective human always fails the captcha; a normal human always passes.
            if (data.IsDefective) // 불량?/
            {
                data.Actual_Captcha = CaptchaResult.Failed;
            }
            else // 정상
            {
                data.Actual_Captcha = CaptchaResult.Pass;
            }
        }
        else
        {
            // [로봇] 비정상 온도
            data.Temperature = 35 + (UnityEngine.Random.value * 3);

            // 캡차 임의 발동
            data.Actual_Captcha = UnityEngine.Random.value > 0.5f ? CaptchaResult.Pass : CaptchaResult.Failed;
        }

        // 5. 경제 시스템: 오염된 기물 여부(진짜/가짜 판정 여부) // 각 스테이지마다 확률
        if (LevelManager.Instance != null)
        {
            data.HasStain = Random.value < LevelManager.Instance.GetStainProbability();
        }
        else
        {
            data.HasStain = false; // 혹시 필요하면 기본값 설정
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
            if (!isDayEnded && GlobalDataManager.Instance != null) GlobalDataManager.Instance.CompleteDay();
            isDayEnded = true;
        }
    }
}
