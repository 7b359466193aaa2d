using UnityEngine;

/// <summary>
/// Tracks the day index and generates entrant data from the probabilities set on EntrantManager.
/// </summary>
public partial class StageManager : MonoBehaviour
{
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

            Temperature = isHuman ? 36.5f : 32.0f,
            Actual_Sound = isHuman ? MachineSoundType.Heartbeat : MachineSoundType.Normal,

            CaptchaTime = captchaT
        };

        // 인간이라면 생체 마스크 ON
        if (isHuman)
        {
            data.IsHumanMask = true;
        }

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
}
