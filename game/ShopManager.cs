/*
 * Keeps one shop instance for the scene, fills shop slots with loaded items, and charges purchases
 * through the economy manager before adding the item id to the inventory.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    public static ShopManager Instance { get; private set; }
    public List<ShopItemData> loadedItems = new List<ShopItemData>();
    public List<ShopSlot> slots = new List<ShopSlot>();
    public PurchaseConfirmPopup purchasePopup;
    void Awake()
    {
        if (Instance == null) { Instance = this; }
        else { Destroy(gameObject); }
    }

    // 슬롯마다 상품 하나와 구매 팝업 넘겨주기
    void Start()
    {
        // Slots and items pair by index; with 5 slots and 3 items, only the first 3 slots get an
        // item.
        for (int i = 0; i < slots.Count && i < loadedItems.Count; i++)
            slots[i].SetItem(loadedItems[i], purchasePopup);
    }

    public void TryPurchase(ShopItemData item)
    {
        if(item==null)
        {
            return;
        }
        // 자원 체크 (EconomyManager 등과 연동)
        if (EconomyManager.Instance.currentMoney >= item.price)
        {
            EconomyManager.Instance.SubtractMoney(item.price);

            ItemManager.Instance.AddItem(item.itemId); // 아이템 추가
            Debug.Log($"{item.itemName} 구매 성공!");
        }
        else
        {
            Debug.Log("돈이 부족합니다.");
        }
    }
}
