using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// The first instance wins; a later one destroys its whole GameObject, not just this component.
    /// </summary>
    public static ShopManager Instance { get; private set; }
    public List<ShopItemData> loadedItems = new List<ShopItemData>();
    void Awake()
    {
        if (Instance == null) { Instance = this; }
        else { Destroy(gameObject); }
    }

    /// <summary>
    /// Charges the price and adds the item by itemId; a balance equal to the price is enough.
    /// </summary>
    public void TryPurchase(ShopItemData item)
    {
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
