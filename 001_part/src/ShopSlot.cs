using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopSlot : MonoBehaviour
{
    [Header("UI")]
    public Image icon;
    public TMP_Text nameText;
    public TMP_Text priceText;

    private ShopItemData item;
    private PurchaseConfirmPopup popup;

    /// <summary>
    /// data must not be null; its fields are read right away.
    /// </summary>
    public void SetItem(ShopItemData data, PurchaseConfirmPopup purchasePopup)
    {
        item = data;
        popup = purchasePopup;

        if (icon) icon.sprite = item.itemImage;
        if (nameText) nameText.text = item.itemName;
        if (priceText) priceText.text = item.price.ToString();
    }

    // 슬롯을 누르면 팝업 띄우기
    public void OnClickSlot()
    {
        Debug.Log("슬롯 클릭됨!", this);
        Debug.Log($"itemNull={item == null}, popupNull={popup == null}", this);

        // Clicking before SetItem does nothing besides logging.
        if (item == null || popup == null) return;
        // No callback is passed; the popup's own Yes handler performs the purchase.
        popup.Show(item, null);
    }
}
