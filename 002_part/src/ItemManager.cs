using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Keeps a list of owned item IDs and applies an item's effects when its slot is used.
/// </summary>
public class ItemManager : MonoBehaviour
{
    public static ItemManager Instance { get; private set; }
    public List<int> inventoryList = new List<int>(); // 가지고 있는 아이템 ID 저장

    void Awake()
    {
        if (Instance == null) Instance = this;
        else Destroy(gameObject);
    }

    public void AddItem(int id)
    {
        inventoryList.Add(id);
        Debug.Log($"[인벤토리] 아이템(ID:{id}) 획득!");
    }

    // [슬롯 클릭 시 호출됨]
    public void UseItem(int itemID, int slotIndex)
    {
        // 1. 아이템 정보 조회 (ItemDatabase 활용)
        ItemInfo info = ItemDatabase.Get(itemID);
        // ItemDatabase.Get must return an entry for this ID, as its fields are read right away.
        Debug.Log($"[아이템 사용] {info.itemName} -> {info.description}");

        UIManager ui = FindFirstObjectByType<UIManager>();
        if (ui != null)
        {
            // 아이템 설명 텍스트 표시
            ui.ShowDescription(info.description);
            if (ui.itemSuccessObj != null) ui.itemSuccessObj.SetActive(true);

            // The equipment slot is chosen by itemID, not slotIndex, so slots must be laid out by
            // item ID.
            var equipmentSlot = ui.slots[itemID];
            equipmentSlot.image.sprite = info.EquipmentSlotImage;
            equipmentSlot.image.enabled = true;

            // 버튼 기능(리모컨 쿼츠 등) 공통 실행
            if (info.buttonFeature != null)
            {
                info.buttonFeature.OnClickFeature();
            }
        }
    }
}
