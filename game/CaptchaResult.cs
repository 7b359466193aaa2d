/// <summary>
/// Possible captcha outcomes; None is zero, so it is the default value.
/// </summary>
public enum CaptchaResult { None, Pass, Unknown, Failed }
