/// <summary>
/// Machine sound kinds; Normal is zero, so it is the default.
/// </summary>
public enum MachineSoundType { Normal, Noisy, Heartbeat }
