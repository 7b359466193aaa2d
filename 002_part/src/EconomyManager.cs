using UnityEngine;

/// <summary>
/// Keeps the live money total and mirrors every change into GlobalDataManager.Data.
/// </summary>
public class EconomyManager : MonoBehaviour
{
    public static EconomyManager Instance { get; private set; }

    [Header("Money")]
    public int currentMoney = 0;

    [Header("Policy")]
    public bool isTaxFreeToday = false;

    public int rewardAmount = 1000;
    public int penaltyAmount = 500;

    public int CurrentMoney => currentMoney;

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

    // 돈 추가
    public void AddMoney(int amount)
    {
        // A negative amount works as a deduction; there is no floor, so money can go below zero.
        currentMoney += amount;

        // GlobalDataManager에 반영
        if (GlobalDataManager.Instance != null)
            GlobalDataManager.Instance.UpdateMoney(currentMoney);
    }

    // 돈 차감 (페널티 등)
    public void SubtractMoney(int amount)
    {
        currentMoney -= amount;

        if (GlobalDataManager.Instance != null)
            GlobalDataManager.Instance.UpdateMoney(currentMoney);
    }


}
