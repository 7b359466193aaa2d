/// <summary>
/// Possible endings; None is zero, so unset fields default to it.
/// </summary>
public enum EndingType { None, Bankruptcy, HumanApproval, DayClear }
