/// <summary>
/// Three possible verdicts: Pass, Reject or Discard; Pass is the default value.
/// </summary>
public enum DecisionType { Pass, Reject, Discard }
