using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a list of owned item IDs and applies an item's effects when its slot is used.
/// Persistent slot list of item IDs. A slot's position in the list is the slotIndex passed to
/// UseItem.
/// </summary>
public class ItemManager : MonoBehaviour
{
    public static ItemManager Instance { get; private set; }

    // [핵심] 아이템이 저장되는 리스트
    public List<int> inventoryList = new List<int>(); // 가지고 있는 아이템 ID 저장

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject); // 씬 넘어가도 유지
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void AddItem(int id)
    {
        inventoryList.Add(id);
        Debug.Log($"[인벤토리] 아이템(ID:{id}) 획득!");
        Object.FindObjectOfType<ItemSlotUI>()?.UpdateItemSlots();
    }

    // [슬롯 클릭 시 호출됨]
    /// <summary>
    /// slotIndex must point at this item's entry. The entry is removed only when the item's effect
    /// returns true.
    /// </summary>
    public void UseItem(int itemID, int slotIndex)
    {
        bool isUsed = false;

        // 아이템 ID에 따른 동작 수행
        switch (itemID)
        {
            case 1001: // 세정제
                isUsed = UseWashSpray();
                break;
            case 1002: // 검진기
                isUsed = UseRealCheckChip();
                break;
            case 1004: // 면제권
                isUsed = UseTaxFreeTicket();
                break;
            case 1005: // 예지몽
                isUsed = UsePredictorDream();
                break;
            // isUsed stays false, so this item is never consumed.
            case 1003: // 쓰면 귀엽다고 뜸 (isUsed = false 유지 -> 삭제 안 됨)
                Debug.Log("굉장히 귀여운 고양이입니다");
                break;
            case 1006: // 수집용 아이템
                Debug.Log("수집용 아이템입니다. 장식장에 보관됩니다.");
                // Returns early, so this item is kept. Unknown IDs also fall through with isUsed
                // false and stay in the list.
                return;
        }

        // 성공적으로 사용되었다면 리스트에서 제거
        if (isUsed)
        {
            inventoryList.RemoveAt(slotIndex);

            // UI 갱신 (ItemSlotUI에서 이 함수를 호출하므로 여기서 중복 호출 안 해도 될 수 있으나 안전하게)
            Object.FindObjectOfType<ItemSlotUI>()?.UpdateItemSlots();
        }
    }

    // --- 개별 아이템 로직 ---

    // 1. 세정제 (Wash Spray)
    private bool UseWashSpray()
    {
        // Requires EntrantManager.Instance to exist; only the missing-entrant case is checked
        // here.
        if (EntrantManager.Instance.currentData == null) return false;
        // 1. 얼룩이 없으면 사용 거부 (false 리턴)
        if (!EntrantManager.Instance.currentData.HasStain)
        {
            // Refusing keeps the spray in the list.
            return false;
        }

        // 얼룩 제거
        EntrantManager.Instance.ClearStains();
        return true;
    }
    // 2. 검진기 (Real Check Chip)
    private bool UseRealCheckChip()
    {
        var data = EntrantManager.Instance.currentData;
        if (data == null) return false;

        if (data.IsHumanMask || data.Actual_Sound == MachineSoundType.Heartbeat)
        {
            Debug.Log("<color=red>[경고] 생체 반응 감지!</color>");
        }
        else
        {
            Debug.Log("<color=cyan>[안전] 기계 장치 확인.</color>");
        }
        // Consumed whatever the result. The outcome only appears in the log.
        return true; // 사용됨
    }

    // 3. 면제권 (Tax Free Ticket)
    private bool UseTaxFreeTicket()
    {
        if (EconomyManager.Instance == null) return false;

        // 벌금을 면제해주는 플래그 설정
        EconomyManager.Instance.isTaxFreeToday = true;
        Debug.Log("면제권 발동: 오늘 발생하는 모든 벌금이 취소됩니다.");

        return true; // 사용됨
    }

    // 4. 예지몽 (Human Predictor)
    private bool UsePredictorDream()
    {
        if (StageManager.Instance == null) return false;

        // 오늘 인간이 몇 명인지 확률로 계산 (대략적인 수치)
        int humanCount = StageManager.Instance.GetHumanCountToday();

        Debug.Log($"예지몽: 오늘 당신을 찾아올 인간은 총 {humanCount}명입니다.");

        return true; // 사용됨
    }
}
