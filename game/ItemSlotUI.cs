using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ItemSlotUI : MonoBehaviour
{
    [Header("인게임 UI 슬롯들 (순서대로 넣어주세요)")]
    public List<Button> slotButtons;     // 빈 슬롯 버튼들
    public List<Image> iconImages;       // 아이템 아이콘을 띄울 이미지들

    /// <summary>
    /// Shows only as many slots as there are inventory items, each bound to its item ID and slot
    /// index.
    /// </summary>
    private void Start()
    {
        UpdateItemSlots();
    }

    // ItemManager에 아이템이 들어올 때마다 호출
    public void UpdateItemSlots()
    {
        // 1. 일단 모든 슬롯(버튼)을 숨김
        for (int i = 0; i < slotButtons.Count; i++)
        {
            slotButtons[i].gameObject.SetActive(false);
        }

        // 2. 인벤토리에 있는 만큼만 눈에 보이게 켜고 데이터 넣기
        for (int i = 0; i < ItemManager.Instance.inventoryList.Count; i++)
        {
            // Items beyond the slot count get no slot and are not shown.
            if (i >= slotButtons.Count) break; // 슬롯 모자르면 중단

            // 클로저 문제 방지를 위해 변수에 담기
            int currentIndex = i;
            int itemID = ItemManager.Instance.inventoryList[i];

            slotButtons[currentIndex].gameObject.SetActive(true); // 버튼 켜기

            // ShopManager에 등록된 데이터에서 아이콘 이미지 찾기
            ShopItemData data = ShopManager.Instance.loadedItems.Find(x => x.itemId == itemID);
            // With no matching shop data the icon keeps whatever sprite it had before.
            if (data != null)
            {
                iconImages[currentIndex].sprite = data.itemImage;
            }

            // 버튼 클릭 시 사용 로직 연결
            slotButtons[currentIndex].onClick.RemoveAllListeners();
            slotButtons[currentIndex].onClick.AddListener(() => {
                ItemManager.Instance.UseItem(itemID, currentIndex);
            });
        }
    }
}
