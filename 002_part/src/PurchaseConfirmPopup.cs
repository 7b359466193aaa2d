using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PurchaseConfirmPopup : MonoBehaviour
{
    [Header("UI")]
    public GameObject root;
    public Image icon;
    public TMP_Text nameText;
    public TMP_Text priceText;
    public TMP_Text messageText;   // ★ "구매 할거야?" 라벨

    [Header("Buttons")]
    public Button yesButton;
    public Button noButton;

    public void Show(ShopItemData item, Action<ShopItemData> confirmCallback = null)
    {
        if (root != null) root.SetActive(true);

        if (icon != null) icon.sprite = item.itemImage;
        if (nameText != null) nameText.text = item.itemName;
        if (priceText != null) priceText.text = $"{item.price} Gil";
        if (messageText != null) messageText.text = $"{item.itemName}을(를) 구매할까요?";

        if (yesButton != null)
        {
            // Clearing first stops listeners from earlier Show calls stacking, which would buy
            // several items per click.
            yesButton.onClick.RemoveAllListeners();
            yesButton.onClick.AddListener(() =>
            {
                // The callback and Hide run whether or not the purchase succeeded; failure only
                // logs.
                ShopManager.Instance.TryPurchase(item);
                confirmCallback?.Invoke(item);
                Hide();
            });
        }

        if (noButton != null)
        {
            noButton.onClick.RemoveAllListeners();
            // Replacing the No handler each time keeps exactly one Hide per click.
            noButton.onClick.AddListener(Hide);
        }
    }

    public void Hide()
    {
        if (root != null) root.SetActive(false);
    }
}
