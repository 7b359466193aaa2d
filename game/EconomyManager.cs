using UnityEngine;

/// <summary>
/// Keeps its own money counter and forwards each change to GlobalDataManager, which saves it.
/// Keeps the live money total and mirrors every change into GlobalDataManager.Data.
/// </summary>
public class EconomyManager : MonoBehaviour
{
    public static EconomyManager Instance { get; private set; }
    public int CurrentMoney => currentMoney;

    [Header("Money")]
    public int currentMoney = 0;

    [Header("Policy")]
    public bool isTaxFreeToday = false;

    public int rewardAmount = 1000;
    public int penaltyAmount = 500;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // GlobalDataManager에서 로드된 값 사용
        if (GlobalDataManager.Instance != null)
        {
            // Picks up the loaded amount, which depends on GlobalDataManager having set Data
            // before this Start runs.
            currentMoney = GlobalDataManager.Instance.currentMoney;
        }
    }

    void OnEnable()
    {
        EntrantManager.OnDecisionResult += ProcessTransaction;
    }

    void OnDisable()
    {
        EntrantManager.OnDecisionResult -= ProcessTransaction;
    }

    /// <summary>
    /// Runs once per decision. A correct call adds 100 and a wrong one costs 50, unless the waiver
    /// flag is set.
    /// </summary>
    void ProcessTransaction(bool isCorrect, DecisionType decision)
    {
        if (isCorrect)
        {
            // 정확한 판단 시 성과금
            AddMoney(100);
        }
        else
        {
            // 오답 시 벌금
            if (isTaxFreeToday)
            {
                // 면제권 사용 (벌금 없음)
                Debug.Log("면제권 사용 중! 벌금이 취소됩니다.");
                // The waiver is cleared on the first wrong answer, so it cancels exactly one fine.
                isTaxFreeToday = false;
            }
            else
            {
                SubtractMoney(50);
            }
        }
    }

    // 돈 추가
    public void AddMoney(int amount)
    {
        currentMoney += amount;

        // 게임 시작 버튼이든, 이어하기 버튼이든 상관없이 
        // GlobalDataManager에게 "돈 바꼈으니 파일에 저장해"라고 신호를 보냅니다.
        if (GlobalDataManager.Instance != null)
        {
            GlobalDataManager.Instance.UpdateMoney(amount);
        }
    }

    // 돈 차감 (페널티 등)
    public void SubtractMoney(int amount)
    {
        // Floored at zero: 30 minus 50 leaves 0.
        currentMoney = Mathf.Max(0, currentMoney - amount);

        // GlobalDataManager에게 저장 요청 (-amount는 차감)
        if (GlobalDataManager.Instance != null)
        {
            GlobalDataManager.Instance.UpdateMoney(-amount);
        }
    }
}
