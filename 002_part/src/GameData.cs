using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]

public class GameData
{
    public int currentMoney = 10000;
    public int currentStageIndex = 0;
    /// <summary>
    /// Index-paired with itemCounts, so both lists must stay the same length.
    /// </summary>
    public List<ShopItemType> itemTypes;
    public List<int> itemCounts;
}
