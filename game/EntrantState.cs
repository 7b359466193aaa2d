/// <summary>
/// Entrant stages: None (default), then Approaching, Waiting, Verifying, Decided, Exiting.
/// </summary>
public enum EntrantState { None, Approaching, Waiting, Verifying, Decided, Exiting }
