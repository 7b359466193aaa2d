using System;
using UnityEngine;
using UnityEngine.Rendering;
using TMPro;


public partial class EntrantManager : MonoBehaviour
{
    /// <summary>
    /// Creates each entrant, shows its visuals and judges the player's decision against the
    /// generated truth.
    /// </summary>
    public static EntrantManager Instance { get; private set; }

    [Header("Difficulty (Set by StageManager)")]
    public float humanProb;
    public float contradictProb;
    public float defectProb;

    [Header("Current Status")]
    public EntrantState currentState = EntrantState.None;
    public IdentificationData currentData;

    // 다른 스크립트(PassButtonController 등) 호환용
    public static event Action<EntrantState> OnStateChanged;

    // 리모컨 UI 업데이트용 OnNewEntrantLoaded
    public static event Action<IdentificationData> OnNewEntrantLoaded;

    // 판정 결과 이벤트
    public static event Action<bool, DecisionType> OnDecisionResult;

    // 게임 오버 (도산) 이벤트
    public static event Action OnGameOver;

    [Header("Visuals")]
    public SpriteRenderer headRenderer;
    public SpriteRenderer bodyRenderer;
    public Sprite[] headSprites;
    public Sprite[] bodySprites;
    public GameObject stainPrefab;
    public Transform bodyTransform;

    /// <summary>
    /// Drives tutorial indexing and the remote's human count; only approved humans add to it.
    /// </summary>
    public int ApprovedHumanCount { get; private set; }

    public IdentificationData GetCurrentData()
    {
        return currentData;
    }

    public void RequestSpawn()
    {
        // 값이 비정상이면 즉시 보정
        if (humanProb < 0f) humanProb = 0f;
        if (humanProb > 1f) humanProb = 1f;
        if (contradictProb < 0f) contradictProb = 0f;
        if (contradictProb > 1f) contradictProb = 1f;
        if (defectProb < 0f) defectProb = 0f;
        if (defectProb > 1f) defectProb = 1f;

        // 1. 인간/로봇 결정
        bool isHuman = UnityEngine.Random.value < humanProb;


        // 2. 데이터 구조체 초기화
        currentData = new IdentificationData();
        currentData.IsHumanMask = isHuman;

        var sim = FindFirstObjectByType<EntrantSim>();

        if (isHuman) // --- 인간일 때 ---
        {
            // Human temperature is 36.0 up to 37.6; robots roll 35.0 up to 39.0, so the ranges
            // overlap.
            currentData.Temperature = 36.0f + (UnityEngine.Random.value * 1.6f);
            currentData.Actual_Sound = MachineSoundType.Normal;

            // 실패되는 인간인지 아닌지 여부
            currentData.IsDefective = UnityEngine.Random.value < defectProb;
            // A defective human always fails the captcha; a normal human always passes.
            currentData.Actual_Captcha = currentData.IsDefective ? CaptchaResult.Fail : CaptchaResult.Pass;
            currentData.CaptchaTime = UnityEngine.Random.value; // 시간은 어떤 경우든 날림


            // "인간을 매표하고 있음/승인"인지 계산해서 EntrantSim에 넘김
            if (sim != null)
            {
                // Every sound and captcha here is already normal for a non-defective human, so
                // this reduces to passing the captcha.
                bool shouldAllowEntry =
                    currentData.Temperature >= 36.0f &&
                    currentData.Temperature <= 37.6f &&
                    currentData.Actual_Sound == MachineSoundType.Normal &&
                    currentData.Actual_Captcha == CaptchaResult.Pass;

                sim.SyncEntryDecisionState(shouldAllowEntry);
            }
        }
        else // --- 로봇일 때 ---
        {
            // The robot sound comes from the active set, which must hold at least one entry or the
            // index range is empty.
            MachineSoundType[] t = BadDayBonus.GetActiveSoundTypes();

            currentData.Actual_Sound = t[UnityEngine.Random.Range(0, t.Length)];

            currentData.Temperature = 35.0f + (UnityEngine.Random.value * 4.0f);
            currentData.Actual_Captcha = UnityEngine.Random.value > 0.5f ? CaptchaResult.Pass : CaptchaResult.Fail;
            currentData.CaptchaTime = UnityEngine.Random.value;
        }
        // 공통 ID/PW 생성
        currentData.Actual_ID = "ID_" + UnityEngine.Random.Range(1000, 9999);
        currentData.Actual_PW = "PW_" + UnityEngine.Random.Range(1000, 9999);
        currentData.Entrant_ID = currentData.Actual_ID;
        currentData.Entrant_PW = currentData.Actual_PW;

        // 3. 시각 판정 설정 (머리, 몸통)
        if (headSprites.Length > 0 && bodySprites.Length > 0)
        {
            bool isContradictory = UnityEngine.Random.value < contradictProb;

            if (isContradictory)
            {
                currentData.Actual_HeadIndex = UnityEngine.Random.Range(0, headSprites.Length);
                // Shifting by one with wraparound guarantees a mismatch when there are two or more
                // sprites; with one sprite the indexes stay equal.
                currentData.Document_HeadIndex = (currentData.Actual_HeadIndex + 1) % headSprites.Length;
                currentData.Actual_BodyIndex = UnityEngine.Random.Range(0, bodySprites.Length);
                currentData.Document_BodyIndex = (currentData.Actual_BodyIndex + 1) % bodySprites.Length;
            }
            else
            {
                int h = UnityEngine.Random.Range(0, headSprites.Length);
                currentData.Actual_HeadIndex = h;
                currentData.Document_HeadIndex = h;

                int b = UnityEngine.Random.Range(0, bodySprites.Length);
                currentData.Actual_BodyIndex = b;
                currentData.Document_BodyIndex = b;
            }
            // Visuals are applied only when both sprite arrays are non-empty; otherwise the
            // indexes stay 0.
            ApplyVisualToCurrent();
        }

        // ★ [핵심] 방금 만든 데이터를 UI 담당자(LineAnimation)에게 전달!
        if (OnNewEntrantLoaded != null)
        {
            // Listeners see the data before HasStain is rolled, so stain is still false when this
            // fires.
            OnNewEntrantLoaded(currentData);
        }

        // 4. 오염 확률 검사
        if (LevelManager.Instance != null)
        {
            currentData.HasStain = UnityEngine.Random.value < LevelManager.Instance.GetStainProbability();
        }
        else currentData.HasStain = false;

        Transform target = bodyTransform;

        if (currentData.HasStain)
        {
            // The stain is shown by enabling the first child of bodyTransform; nothing here turns
            // it off again for a clean entrant.
            if (target != null && target.childCount > 0)
            {
                Transform child = target.GetChild(0);

                // 자식 상태와 관계없이, 찾았으면 무조건 켜기!
                if (child != null)
                {
                    child.gameObject.SetActive(true);
                }
                else
                {
                    Debug.LogError("[EntrantManager] 'Sprite_Dust' (Child) 없음!");
                }
            }
            else
            {
                Debug.LogError("[EntrantManager] Body 또는 Dust 자식을 찾을 수 없음!");
            }
        }
    }
        // --- 상태 변경 ---
        public void ChangeState(EntrantState newState)
        {
            currentState = newState;
            if (OnStateChanged != null) OnStateChanged(newState);
        }

        // --- 판정 및 결과 처리 ---
        public void ConfirmDecision(DecisionType playerDecision)
        {
            // Decisions are ignored outside WaitingForDecision, so repeated clicks do nothing once
            // the state changes.
            if (currentState != EntrantState.WaitingForDecision) return;

            // A stained entrant costs 500 and skips judging entirely, so no result event fires and
            // the approval count does not change.
            if (currentData.HasStain)
            {
                if (EconomyManager.Instance != null)
                {
                    EconomyManager.Instance.AddMoney(-500);
                }

            }
            else
            {
                // 1. 정답 판정 (Ground Truth)
                bool shouldBeAllowed = false;
                // A defective human must be allowed even with a visual mismatch; otherwise a human
                // needs matching visuals, a passed captcha and under 37.5 degrees.
                if (currentData.IsHumanMask)
                {
                    // [인간] 시각 대조 + 수치 정상 + 캡차 통과(또는 불량일 경우 오류 인정)
                    shouldBeAllowed = !currentData.HasVisualContradiction;

                    if (currentData.IsDefective)
                        shouldBeAllowed = true; // 불량 인간은 캡차 실패해도 통과가 정답
                    else
                        shouldBeAllowed = shouldBeAllowed && (currentData.Actual_Captcha == CaptchaResult.Pass) && (currentData.Temperature < 37.5f);
                }
                else
                {
                    // [로봇] 사운드가 변조(Noisy 또는 Heartbeat)되었으면 통과, Normal이면 거부(정수)
                    shouldBeAllowed = (currentData.Actual_Sound != MachineSoundType.Normal);
                }

                // 2. 결과 비교 및 피드백 생성
                bool isCorrect = (shouldBeAllowed && playerDecision == DecisionType.Allow) ||
                                 (!shouldBeAllowed && playerDecision == DecisionType.Reject);

                // Approving a human counts even when the call was wrong, such as a human with a
                // visual mismatch.
                if (currentData.IsHumanMask && playerDecision == DecisionType.Allow)
                    ApprovedHumanCount++;

                // 3. 외부(LineAnimation)로 결과 전송
                if (OnDecisionResult != null)
                    OnDecisionResult(isCorrect, playerDecision);

                // 4. 경제 시스템 반영
                if (isCorrect)
                {
                    // A correct call always adds 100, not EconomyManager.rewardAmount; a wrong
                    // call costs nothing here.
                    int addMoney = 100;

                    if (EconomyManager.Instance != null)
                    {
                        Debug.Log($"[EntrantManager] 돈 추가 전: {EconomyManager.Instance.currentMoney}");
                        EconomyManager.Instance.AddMoney(addMoney);
                        Debug.Log($"[EntrantManager] 돈 추가 후: {EconomyManager.Instance.currentMoney}");
                    }
                }
            }
        }
        // =======================
        // Explicit result methods (UI 버튼에 바로 연결)
        // =======================
        public void TriggerGameOver()
        {
            if (EndingManager.Instance != null)
            {
                // DayEnding 이벤트 강제 실행
                GlobalDataManager.Instance.Data.todayBankruptcy = true;
                if (OnGameOver != null) OnGameOver();
            }
        }
        /// <summary>
        /// Destroys every Stain in the scene, inactive ones included, not only those on the current
        /// entrant.
        /// </summary>
        public void ClearStains()
        {
            // Hierarchy 루트에 'Stain(Clone)' 객체가 바로 배치됨
            Stain[] stains = FindObjectsByType<Stain>(FindObjectsInactive.Include, FindObjectsSortMode.None);
            foreach (var s in stains)
            {
                Destroy(s.gameObject);
            }
        }
        public void OnClickPass()
        {
            ConfirmDecision(DecisionType.Allow); // 통과
        }

        public void OnClickReject()
        {
            // 정답 불러오기
            bool shouldBeAllowed = false;
            if (currentData.IsHumanMask)
            {
                shouldBeAllowed = !currentData.HasVisualContradiction;
                if (currentData.IsDefective) shouldBeAllowed = true;
                else shouldBeAllowed = shouldBeAllowed && (currentData.Actual_Captcha == CaptchaResult.Pass) && (currentData.Temperature < 37.5f);
            }
            else
            {
                shouldBeAllowed = (currentData.Actual_Sound != MachineSoundType.Normal);
            }

            // Rejecting an entrant that should be allowed ends the game instead of going through
            // ConfirmDecision, so no result or money change happens.
            if (shouldBeAllowed)
            {
                // 유저가 여기서 기각하면? 도산 이벤트를 위해 결과창 없이 강제 종료
                TriggerGameOver();
            }
            else
            {
                // 정답이면 정상적으로 거부 처리
                ConfirmDecision(DecisionType.Reject);
            }
        }

        /// <summary>
        /// Discarding counts as a reject and cannot trigger the game-over path used by
        /// OnClickReject.
        /// </summary>
        public void OnClickDiscard()
        {
            ClearStains();
            ConfirmDecision(DecisionType.Reject); // 폐기도 거부 취급
        }

}
