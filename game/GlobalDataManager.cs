using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent singleton that holds money, day and item counts. Every change is written straight to
/// SaveFile.json under persistentDataPath.
/// </summary>
public class GlobalDataManager : MonoBehaviour
{
    public static GlobalDataManager Instance { get; private set; }

    // 기존 데이터 (현재 진행 상황 등)
    public GameData Data = new GameData();

    // 인벤토리를 Dictionary로 관리 (Type -> 개수)
    public Dictionary<ShopItemType, int> inventory = new Dictionary<ShopItemType, int>();

    // --- 편의 기능: 상점 매니저가 Data 부르는 것을 덜 귀찮게 하기 위해 프로퍼티 추가 ---
    /// <summary>
    /// Money and stage pass straight through to Data, so Data must be set before they are read.
    /// </summary>
    public int currentMoney
    {
        get { return Data.currentMoney; }
        set { Data.currentMoney = value; }
    }

    public int currentStageIndex
    {
        get { return Data.currentStageIndex; }
        set { Data.currentStageIndex = value; }
    }
    // -------------------------------------------------------------


    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A later copy destroys itself and returns before loading, so only
            // the first instance ever reads or writes the file.
            Destroy(gameObject);
            return;
        }

        LoadGame();
    }

    // 재화 업데이트
    public void UpdateMoney(int amount)
    {
        currentMoney += amount;
        // Money is floored at zero: 30 plus an amount of -50 stores 0, not -20.
        if (currentMoney < 0) currentMoney = 0;

        Debug.Log($"[재화 변경] 변동액: {amount}, 현재 잔액: {currentMoney}");
        SaveGame();
    }

    // -------- Items ----------
    // [핵심] 아이템 추가 (Dictionary 방식)
    public void AddItem(ShopItemType type, int amount = 1)
    {
        // None is never stored as an inventory key.
        if (type == ShopItemType.None) return;

        // Dictionary에 해당 타입이 없으면 0으로 초기화 후 더하기
        // A missing key starts at zero so adding never throws.
        if (!inventory.ContainsKey(type))
        {
            inventory[type] = 0;
        }

        inventory[type] += amount;
        Debug.Log($"[아이템 획득] {type}: {inventory[type]}개");
        SaveGame();
    }

    // [핵심] 아이템 사용
    public bool UseItem(ShopItemType type)
    {
        // Returns false without saving when the type is missing or already at zero, so this never
        // takes a count below zero.
        if (inventory.ContainsKey(type) && inventory[type] > 0)
        {
            inventory[type]--;
            Debug.Log($"[아이템 사용] {type} 남은 개수: {inventory[type]}");
            SaveGame();
            return true;
        }
        return false;
    }

    // -------- Day Control ----------
    // 일차 종료
    public void CompleteDay()
    {
        // Logs the 1-based day before the 0-based index is advanced.
        Debug.Log($"[일차 종료] {currentStageIndex + 1}일차 완료 -> 저장됨");
        currentStageIndex++;
        SaveGame();
    }

    // -------- Save System ----------
    // 새 게임 초기화
    public void StartNewGame()
    {
        Data = new GameData();
        Data.currentMoney = 1000;
        Data.currentStageIndex = 0;

        // 인벤토리 초기화 및 0으로 채우기
        inventory.Clear();
        InitializeInventory();
        if (ItemManager.Instance != null) ItemManager.Instance.inventoryList.Clear();
        if (EconomyManager.Instance != null)
            EconomyManager.Instance.currentMoney = Data.currentMoney;

        SaveGame();
        Debug.Log("새 게임 데이터 생성 완료");
    }

    // Dictionary 초기화 헬퍼
    private void InitializeInventory()
    {
        // Gives every enum value except None a zero entry, so later lookups by type find a key.
        foreach (ShopItemType type in System.Enum.GetValues(typeof(ShopItemType)))
        {
            if (type != ShopItemType.None && !inventory.ContainsKey(type))
            {
                inventory[type] = 0;
            }
        }
    }

    /// <summary>
    /// JsonUtility does not serialize Dictionary, so the inventory is flattened into two parallel
    /// lists that must stay index-aligned.
    /// </summary>
    public void SaveGame()
    {
        // Dictionary의 데이터를 JSON 저장용 리스트로 변환
        Data.itemTypes.Clear();
        Data.itemCounts.Clear();

        foreach (var kvp in inventory)
        {
            Data.itemTypes.Add(kvp.Key);
            Data.itemCounts.Add(kvp.Value);
        }

        GameSaveSystem.Save(Data);
    }

    public void LoadGame()
    {
        if (!GameSaveSystem.HasSave())
        {
            Debug.Log("저장된 파일이 없어 새 게임으로 시작합니다.");
            StartNewGame();
            return;
        }

        try
        {
            Data = GameSaveSystem.Load();

            // [중요] 불러온 리스트 데이터를 Dictionary로 복구
            inventory.Clear();
            // Zero-fill first, so types absent from the file still get keys. Saved counts then
            // overwrite them.
            InitializeInventory(); // 일단 0으로 채우고

            // 저장된 값들 덮어씌우기
            for (int i = 0; i < Data.itemTypes.Count; i++)
            {
                ShopItemType type = Data.itemTypes[i];
                // If itemCounts is shorter than itemTypes this throws, and the catch below resets
                // to a new game.
                int count = Data.itemCounts[i];
                inventory[type] = count;
            }

            Debug.Log($"<color=cyan>[로드 성공]</color> {currentStageIndex + 1}일차 | 소지금: {currentMoney}");
            if (EconomyManager.Instance != null)
                EconomyManager.Instance.currentMoney = Data.currentMoney;
        }
        catch (System.Exception e)
        {
            // Any read or parse failure replaces progress with a fresh game, and StartNewGame
            // overwrites the file.
            Debug.LogError($"세이브 파일 깨짐! 초기화합니다. ({e.Message})");
            StartNewGame();
        }
    }

    private void OnApplicationQuit()
    {
        SaveGame();
    }
}
