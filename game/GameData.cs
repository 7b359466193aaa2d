using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameData
{
    public int currentStageIndex;
    public int currentMoney = 1000;

    // ShopManager의 List<ShopItem>를 분리 저장
    /// <summary>
    /// Index-paired with itemCounts, so both lists must stay the same length.
    /// </summary>
    public List<ShopItemType> itemTypes = new List<ShopItemType>();
    /// <summary>
    /// itemCounts[i] belongs to itemTypes[i]. Keep both lists the same length and order.
    /// </summary>
    public List<int> itemCounts = new List<int>();
}
