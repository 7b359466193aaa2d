using UnityEngine;

[CreateAssetMenu(fileName = "ShopItem", menuName = "Shop/Item")]
public class ShopItemData : ScriptableObject
{
    [Header("Data Link")]
    public int itemId;        // 구매 시 사용하는 고유 ID (1, 2, 3...)
    public ShopItemType itemType;

    [Header("Display")]
    public string itemName;   // UI에 뜨는 이름
    public Sprite itemImage;  // UI 이미지
    public int price;         // 가격
    [TextArea] public string description; // 설명
}
