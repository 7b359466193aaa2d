using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent holder of save data and the daily item inventory; the first instance survives scene
/// loads and later copies destroy themselves.
/// </summary>
public class GlobalDataManager : MonoBehaviour
{
    public static GlobalDataManager Instance { get; private set; }
    public GameData Data;

    public Dictionary<ShopItemType, int> inventory = new Dictionary<ShopItemType, int>();

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else Destroy(gameObject);
    }

    /// <summary>
    /// Money and stage pass straight through to Data, so Data must be set before they are read.
    /// </summary>
    public int currentMoney
    {
        get => Data.currentMoney;
        set => Data.currentMoney = value;
    }

    public int currentStageIndex
    {
        get => Data.currentStageIndex;
        set => Data.currentStageIndex = value;
    }

    void Start()
    {
        // 저장 슬롯 확인: 오늘 엔딩 했으면 다음 날로 넘김
        if (GameSaveSystem.HasSave())
        {
            // Loading a save advances the day at once, because CompleteDay increments the stage
            // and saves.
            CompleteDay();
            if (EconomyManager.Instance != null)
                EconomyManager.Instance.currentMoney = Data.currentMoney;
        }
        else
        {
            StartNewGame();
        }
    }

    public void UpdateMoney(int amount)
    {
        Data.currentMoney = amount;
    }


    // -------- Items ----------
    public void AddItem(ShopItemType type, int amount = 1)
    {
        // A missing key starts at zero so adding never throws.
        if (!inventory.ContainsKey(type))
            inventory[type] = 0;
        inventory[type] += amount;
    }

    public bool UseItem(ShopItemType type)
    {
        if (!inventory.ContainsKey(type)) return false;
        if (inventory[type] <= 0) return false;

        // Returns false without changing anything when the item was never added or is at zero.
        inventory[type]--;
        return true;
    }

    // -------- Day Control ----------
    public void CompleteDay()
    {
        Data.currentStageIndex++;

        // Items never carry over into the next day; only Data is saved, so the inventory is lost
        // on load too.
        inventory.Clear(); // 오늘 인벤토리 초기화

        SaveGame();
    }


    // -------- Save System ----------
    public void StartNewGame()
    {
        Data = new GameData();
        inventory.Clear();

        currentMoney = 1000;   // 초기 금액
        currentStageIndex = 0; // 첫 날

        SaveGame();

    }

    /// <summary>
    /// Only Data is written; the inventory dictionary is not part of the save.
    /// </summary>
    public void SaveGame() => GameSaveSystem.Save(Data);

    public void LoadGame()
    {
        Data = GameSaveSystem.Load();
        inventory.Clear();
    }

}
