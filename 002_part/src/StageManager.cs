using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Tracks the day index and generates entrant data from the probabilities set on EntrantManager.
/// </summary>
public class StageManager : MonoBehaviour
{
    public static StageManager Instance { get; private set; }

    public int maxStageCount = 100;
    public int currentStageIndex = 0;

    public int currentTargetCount = 0;
    public int processedCount = 0;
    public bool isDayEnded = false;

    public int MaxDay => maxStageCount;
    public int CurrentDay => currentStageIndex; // 몇일차?

    public IdentificationData GenerateEntrantData()
    {
        IdentificationData data = new IdentificationData();

        // 현재 설정된 "현재 확률" 변수에서 데이터 가져오기
        float currentHumanProb = EntrantManager.Instance.humanProb;
        float currentContradictProb = EntrantManager.Instance.contradictProb;
        float currentDefectProb = EntrantManager.Instance.defectProb;

        // 1. 인간/로봇 판정 (Human vs Robot)
        data.IsHumanMask = UnityEngine.Random.value < currentHumanProb;

        // 2. 시각적 모순 판정 (Visual Contradiction)
        bool isContradictory = UnityEngine.Random.value < currentContradictProb;


        // 3. 안구 스캔 - 예전에는 한사람 한명에 ID카드 존재했는데 수량 늘어나면서 서류에는 단순 숫자만 적혀있다는 점을 활용
        int sharedRandomId = Random.Range(10000, 99999); // 5자리 수

        // 4. 불량 확률?
        data.IsDefective = UnityEngine.Random.value < currentDefectProb;

        // 아이디 & 패스워드
        string randomIDsuffix = "_ID";
        string randomPWsuffix = "_PW";

        data.Actual_ID = sharedRandomId + randomIDsuffix;
        data.Actual_PW = sharedRandomId + randomPWsuffix;

        // ID 정합성 및 Interrlated 상태에서 변수 지정
        data.Entrant_ID = data.Actual_ID;
        data.Entrant_PW = data.Actual_PW;

        // 3. 시각적 데이터 생성 (Head vs Body Matrix)
        int totalHeads = EntrantManager.Instance.headSprites.Length;
        int totalBodies = EntrantManager.Instance.bodySprites.Length;

        if (isContradictory)
        {
            // [비정상 로봇]
            data.Actual_HeadIndex = UnityEngine.Random.Range(0, totalHeads);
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

        // 나머지지
        if (data.IsHumanMask)
        {
            // [인간] 정상 온도
            data.Temperature = 36 + (UnityEngine.Random.value * 1.5f);

            // 캡차 통과 여부
            if (data.IsDefective) // 불량?/
            {
                data.Actual_Captcha = CaptchaResult.Fail;
            }
            else // 정상
            {
                data.Actual_Captcha = CaptchaResult.Pass;
            }

            data.CaptchaTime = UnityEngine.Random.value;
        }
        else
        {
            // [로봇] 비정상 온도
            data.Temperature = 35 + (UnityEngine.Random.value * 3);

            // 캡차 임의 발동
            data.Actual_Captcha = UnityEngine.Random.value > 0.5f ? CaptchaResult.Pass : CaptchaResult.Fail;
            data.CaptchaTime = UnityEngine.Random.value;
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

        // 6. 확인되었으면 하나만 생성함!
        Transform target = null;
        if (EntrantManager.Instance != null)
        {
            target = EntrantManager.Instance.bodyTransform;
        }

        if (data.HasStain)
        {
            // This only enables the dust on EntrantManager's body, never disables it, and ignores
            // the data being returned.
            if (target != null && target.childCount > 0)
            {
                Transform child = target.GetChild(0);

                if (!child.gameObject.activeSelf)
                {
                    child.gameObject.SetActive(true);
                    Debug.Log($"<color=blue>[StageManager]</color> Dust 갱신 완료!");
                }

            }
            else
            {
                Debug.LogError("[StageManager] Body 또는 Dust 자식 없음");
            }
        }

        // 7. 판정 및 난수 사라지기
        currentTargetCount = StageEventManager.I.RequiredHumanByDay(currentStageIndex);
        // processedCount rises whenever an entrant was already loaded, so calling this twice
        // counts twice.
        if (EntrantManager.Instance != null && EntrantManager.Instance.currentData != null)
        {
            processedCount++;
        }

        return data;
    }

    public int GetHumanCountToday()
    {
        if (EntrantManager.Instance == null) return 0;
        return EntrantManager.Instance.ApprovedHumanCount;
    }

    public void AddProcessedCount()
    {
        processedCount++;
    }
}
