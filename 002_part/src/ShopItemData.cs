using UnityEngine;

[CreateAssetMenu(fileName = "ShopItem", menuName = "Shop/Item")]
public class ShopItemData : ScriptableObject
{
    [Header("Data Link")]
    public int itemId;
    public ShopItemType itemType;

    [Header("Display")]
    public string itemName;
    public Sprite itemImage;
    public int price;
    [TextArea] public string description;
}
