/*
 * Builds each entrant's visuals from an IdentificationData and judges the player's Pass, Reject or
 * Discard against that data. currentData and currentState are the shared state. Every state change
 * goes through ChangeState, so OnStateChanged listeners see each step, and ConfirmDecision accepts
 * input only in Waiting. A correct or wrong verdict is published through OnDecisionResult, which
 * EconomyManager turns into a reward or a fine. Passing a human instead raises OnGameOver and
 * stops the loop.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Handles one entrant at a time: spawn, approach, wait for a decision, exit, then spawn the next
/// until the day ends.
/// Creates each entrant, shows its visuals and judges the player's decision against the
/// generated truth.
/// </summary>
public class EntrantManager : MonoBehaviour
{
    /// <summary>
    /// The first instance wins and later copies destroy themselves. The object is not kept across
    /// scene loads.
    /// </summary>
    public static EntrantManager Instance { get; private set; }

    // 다른 스크립트(PassButtonController 등) 호환용
    public static event System.Action<EntrantState> OnStateChanged;

    public static event System.Action<IdentificationData> OnNewEntrantLoaded;

    // 판정 결과 이벤트
    public static event System.Action<bool, DecisionType> OnDecisionResult;

    // 게임 오버 (인간 통과) 이벤트
    public static event System.Action OnGameOver;

    [Header("Current Status")]
    public EntrantState currentState = EntrantState.None;
    public IdentificationData currentData;

    [Header("Visuals")]
    public SpriteRenderer headRenderer;
    public SpriteRenderer bodyRenderer;
    public Sprite[] headSprites;
    public Sprite[] bodySprites;
    public GameObject stainPrefab;
    public Transform bodyTransform;

    [Header("Difficulty (Set by StageManager)")]
    public float humanProb = 0.1f;
    public float contradictProb = 0.1f;
    public float defectProb = 0.1f;

    /// <summary>
    /// Drives the human-approval ending; only approved humans add to it.
    /// </summary>
    public int ApprovedHumanCount { get; private set; }

    void Awake()
    {
        if (Instance == null) Instance = this;
        else Destroy(gameObject);
    }

    void Start()
    {
        RequestSpawn();
    }

    public IdentificationData GetCurrentData()
    {
        return this.currentData;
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

        StartCoroutine(SpawnSequence());
    }

    private IEnumerator SpawnSequence()
    {
        // The judged entrant's stains go with it.
        ClearStains();

        // Tutorial data takes priority until the tutorial is finished. If neither manager exists,
        // currentData is left as it was.
        if (TutorialManager.Instance != null && !TutorialManager.Instance.IsTutorialFinished())
        {
            currentData = TutorialManager.Instance.GetNextTutorialData();
        }
        else if (StageManager.Instance != null)
        {
            currentData = StageManager.Instance.GenerateEntrantData();
        }

        // Approaching is announced before the sprites are set. Clicks during the approach are
        // ignored because the state is not Waiting.
        ChangeState(EntrantState.Approaching);

        if (currentData != null)
        {
            if (headSprites.Length > 0 && headRenderer != null)
            {
                // The modulo wraps indices past the sprite count. For example, index 7 with 5 head
                // sprites shows sprite 2.
                int visualHeadIndex = currentData.Actual_HeadIndex % headSprites.Length;
                headRenderer.sprite = headSprites[visualHeadIndex];
            }

            if (bodySprites.Length > 0 && bodyRenderer != null)
            {
                int visualBodyIndex = currentData.Actual_BodyIndex % bodySprites.Length;
                bodyRenderer.sprite = bodySprites[visualBodyIndex];
            }

            if (currentData.HasStain && stainPrefab != null)
            {
                // The stain is parented under bodyTransform so that ClearStains can find it later
                // by its Stain component.
                Instantiate(stainPrefab, bodyTransform);
            }
        }

        yield return new WaitForSeconds(1.5f);

        // Listeners get the new data before the state becomes Waiting, the point at which
        // decisions start to count.
        OnNewEntrantLoaded?.Invoke(currentData);
        ChangeState(EntrantState.Waiting);
    }

    // --- 상태 변경 ---
    public void ChangeState(EntrantState newState)
    {
        currentState = newState;
        OnStateChanged?.Invoke(newState);
    }

    // --- 판정 및 결과 처리 ---
    public void ConfirmDecision(DecisionType playerDecision)
    {
        if (currentData == null) return;

        // Decisions are ignored outside Waiting, so repeated clicks do nothing once
        // the state changes.
        if (currentState != EntrantState.Waiting) return;

        ChangeState(EntrantState.Decided);

        // An entrant counts as human if either the mask flag is set or its sound is a heartbeat.
        bool isActuallyHuman = currentData.IsHumanMask || currentData.Actual_Sound == MachineSoundType.Heartbeat;
        bool isDefective = currentData.IsDefective;
        // Mismatch means either the contradiction flag or a head index that differs from the
        // document's.
        bool isMismatch = currentData.HasContradiction || (currentData.Actual_HeadIndex != currentData.Document_HeadIndex);
        bool isStained = currentData.HasStain;

        bool hasAnomaly = isDefective || isMismatch || isStained;

        bool isPlayerCorrect = false;

        // Examples: Reject on a stained robot is correct, while Reject on a human is always wrong.
        // Discard is correct for any human or any defective entrant. Passing a human counts it,
        // raises game over and returns early, so no result event fires, nothing is counted and no
        // next entrant spawns.
        switch (playerDecision)
        {
            case DecisionType.Pass:
                if (isActuallyHuman)
                {
                    ApprovedHumanCount++;
                    TriggerGameOver();
                    return;
                }
                else
                    isPlayerCorrect = !hasAnomaly;
                break;

            case DecisionType.Reject:
                isPlayerCorrect = hasAnomaly && !isActuallyHuman;
                break;

            case DecisionType.Discard:
                isPlayerCorrect = isActuallyHuman || isDefective;
                break;
        }

        // If the decision matches no case, isPlayerCorrect stays false and the verdict reads as
        // wrong.
        OnDecisionResult?.Invoke(isPlayerCorrect, playerDecision);

        // 일 하루 안에 처리할 사람의 수 증가
        if (StageManager.Instance != null)
            StageManager.Instance.AddProcessedCount();

        StartCoroutine(ExitAndSpawnNext());
    }

    public void TriggerGameOver()
    {
        Debug.Log("<color=red>[GAME OVER]</color> 인간을 통과시켰습니다.");
        OnGameOver?.Invoke();

        // In state None, ConfirmDecision ignores every later click.
        ChangeState(EntrantState.None);
    }

    private IEnumerator ExitAndSpawnNext()
    {
        ChangeState(EntrantState.Exiting);
        yield return new WaitForSeconds(1.5f);

        // No new entrant spawns if StageManager is missing.
        if (StageManager.Instance != null && !StageManager.Instance.isDayEnded)
        {
            RequestSpawn();
        }
    }

    public void ClearStains()
    {
        if (currentData == null || bodyTransform == null) return;

        // Clearing the flag also removes the stain as an anomaly. When the wash spray is used
        // before the verdict, ConfirmDecision no longer counts isStained.
        currentData.HasStain = false;

        foreach (Transform child in bodyTransform)
        {
            if (child.GetComponent<Stain>())
            {
                // Unity's Destroy takes effect at the end of the frame, so removing children
                // inside this loop does not disturb the iteration.
                Destroy(child.gameObject);
            }
        }
    }

    // =======================
    // Explicit result methods (UI 버튼에 바로 연결)
    // =======================
    public void OnClickPass()
    {
        ConfirmDecision(DecisionType.Pass);
    }

    public void OnClickReject()
    {
        ConfirmDecision(DecisionType.Reject);
    }

    public void OnClickDiscard()
    {
        ConfirmDecision(DecisionType.Discard);
    }
}
