/// <summary>
/// Shop item kinds; None is zero and serves as the default.
/// </summary>
public enum ShopItemType { None, Item_WashSpray, CoolingFan, AutoStamp, HintBook, ScannerChip }
