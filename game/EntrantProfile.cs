using UnityEngine;

/// <summary>
/// Dialogue_Normal may be empty on a new asset, so check before indexing.
/// </summary>
[CreateAssetMenu(menuName = "Game/EntrantProfile")]
public class EntrantProfile : ScriptableObject
{
    // 캐릭터가 평소에 하는 약간 이상한말
    /// <summary>
    /// Per-profile lines in an Inspector text area.
    /// </summary>
    [TextArea]
    public string[] Dialogue_Normal;
}
