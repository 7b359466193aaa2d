using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopSlot : MonoBehaviour
{
    [Header("UI")]
    public Image icon;
    public TMP_Text nameText;
    public TMP_Text priceText;
    private ShopItemData data;
    private PurchaseConfirmPopup purchasePopup;

    /* data와 popup을 슬롯 생성 시 넘겨주는 함수 */
    /// <summary>
    /// data must not be null; its fields are read right away.
    /// </summary>
    public void SetItem(ShopItemData data, PurchaseConfirmPopup purchasePopup) //data = 아이템 데이터, purchasePopup = 구매 확인 팝업.
    {
        // Stores data and popup so OnClickSlot can use them later; data is dereferenced below
        // without a null check.
        this.data = data;
        this.purchasePopup = purchasePopup;

        if (icon != null) icon.sprite = data.itemImage; //아이콘이 null이 아니라면, icon 이미지에 data.itemImage를 대입. data의 itemImage는 아이템의 이미지(Icon).
        if (nameText != null) nameText.text = data.itemName; //nameText가 null이 아니라면, 텍스트에 data의 이름을 넣어줌.
        // 팝업 등에서 가격 표시를 “원” 대신 “길(Gil)”로
        if (priceText != null) priceText.text = $"{data.price} Gil"; //priceText가 null이 아니라면, 텍스트에 data의 가격을 넣어줌.
       
    }

    /* 슬롯을 클릭했을 때 */
    // 슬롯을 누르면 팝업 띄우기
    public void OnClickSlot()
    {
        Debug.Log("슬롯 클릭됨!", this);
        Debug.Log($"itemNull={data == null}, popupNull={purchasePopup == null}", this);

        // Clicking before SetItem does nothing besides logging.
        if (purchasePopup != null && data != null) //purchasePopup이 null이 아니고, data가 null이 아닐 때.
        {
            // No callback is passed; the popup's own Yes handler performs the purchase.
            purchasePopup.Show(data); //purchasePopup의 Show 함수에 data 넘김(아이템 데이터).
        }
    }
}
