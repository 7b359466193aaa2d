using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Instance has a private setter and is not assigned here, so callers depend on it being set
    /// elsewhere before use.
    /// </summary>
    public static ShopManager Instance { get; private set; }
    public List<ShopItemData> loadedItems;

    public void TryPurchase(ShopItemData item)
    {
        if(item==null)
        {
            return;
        }
        int price = item.price;
        // SpendMoney's return decides success; on true nothing else happens here.
        if (MoneyManager.Instance.SpendMoney(price))
        {
           
        }
        else
        {
            Debug.Log("돈이 부족합니다");
        }

    }
}
