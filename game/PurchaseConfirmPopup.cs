/*
 * Shows a buy confirmation for one shop item with its icon, name, price and a message that depends
 * on whether the player can afford it. Show stores the item and an optional callback. The Yes
 * handler spends the money through the shop manager, adds one of the item's type to the global
 * store, runs the callback and closes the popup. No only closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PurchaseConfirmPopup : MonoBehaviour
{
    [Header("UI")]
    public GameObject root;              // PurchaseConfirmUI 전체
    public Image icon;
    public TMP_Text nameText;
    public TMP_Text priceText;
    public TMP_Text messageText;

    [Header("Buttons")]
    public Button yesButton;
    public Button noButton;

    private ShopItemData currentItem;
    private System.Action<ShopItemData> onConfirm;

    private void Awake()
    {
        // Without an assigned root, the popup toggles its own object, so Show and Hide still have
        // something to activate.
        if (root == null) root = gameObject;

        yesButton.onClick.RemoveAllListeners();
        yesButton.onClick.AddListener(OnYes);

        noButton.onClick.RemoveAllListeners();
        noButton.onClick.AddListener(OnNo);

        Hide(); // 시작 시 숨김
    }

    public void Show(ShopItemData item, System.Action<ShopItemData> confirmCallback = null)
    {
        if (item == null) return;

        currentItem = item;
        // The stored callback runs in OnYes once the purchase has gone through.
        onConfirm = confirmCallback;

        if (icon != null) icon.sprite = item.itemImage;
        if (nameText != null) nameText.text = item.itemName;
        if (priceText != null) priceText.text = $"{item.price} Gil";

        // 잔액 체크
        if (EconomyManager.Instance != null && EconomyManager.Instance.currentMoney < item.price)
        {
            if (messageText != null) messageText.text = "<color=red>잔액이 부족합니다.</color>";
            // With 80 money and a price of 100, Yes is disabled; if the economy manager is
            // missing, the check is skipped and Yes stays enabled.
            yesButton.interactable = false;
        }
        else
        {
            if (messageText != null) messageText.text = "구매하시겠습니까?";
            yesButton.interactable = true;
        }

        root.SetActive(true);

        // ✅ 팝업을 강제로 맨 앞으로
        root.transform.SetAsLastSibling();
    }

    public void Hide()
    {
        root.SetActive(false);
    }

    private void OnYes()
    {
        if (currentItem == null) return;

        if (EconomyManager.Instance == null || GlobalDataManager.Instance == null)
        {
            Debug.LogError("매니저(Economy 또는 GlobalData)가 씬에 없습니다!");
            Hide();
            return;
        }

        // When the balance no longer covers the price, only a log is written and the popup stays
        // open.
        if (EconomyManager.Instance.currentMoney >= currentItem.price)
        {
            // 1. 돈 차감
            // (ShopManager가 아이템 ID도 ItemManager에 추가)
            ShopManager.Instance.TryPurchase(currentItem);

            // 2. 아이템을 GlobalDataManager(전역 창고)에 추가!
            // (Stage1에서 구매했어도 Stage3로 넘어가면 이 창고를 참조함)
            GlobalDataManager.Instance.AddItem(currentItem.itemType, 1);

            // The balance logged here has already been reduced by TryPurchase.
            Debug.Log($"[구매 성공] {currentItem.itemName} 구매 완료. 잔액: {EconomyManager.Instance.currentMoney}");
            onConfirm?.Invoke(currentItem);

            Hide();
        }
        else
        {
            Debug.Log("[구매 실패] 잔액 부족");
        }
    }

    private void OnNo()
    {
        Hide();
    }
}
