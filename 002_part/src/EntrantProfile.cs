using UnityEngine;

[CreateAssetMenu(menuName = "Game/EntrantProfile")]
public class EntrantProfile : ScriptableObject
{
    /// <summary>
    /// Per-profile lines in an Inspector text area.
    /// </summary>
    [TextArea] public string[] Dialogue_Normal;
}
