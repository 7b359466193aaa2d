using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ItemSlotUI : MonoBehaviour
{
    [Header("인게임 UI 슬롯들 (순서대로 넣어주세요)")]
    public List<Button> slotButtons;   // 버튼
    public List<Image> iconImages;     // 아이콘 이미지


    /// <summary>
    /// Reads the full inventory, but slotButtons and iconImages are not touched here; the lists are
    /// expected in matching order.
    /// </summary>
    public void UpdateItemSlots()
    {
        
        // PlayerInventory에서 가져옴
        List<ShopItemData> items = PlayerInventory.Instance.GetAllItems();
    }
}
