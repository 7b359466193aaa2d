using UnityEngine;

/// <summary>
/// Picks head and body sprites by index from the libraries.
/// </summary>
public class EntrantVisual : MonoBehaviour
{
    public SpriteRenderer headRenderer;
    public SpriteRenderer bodyRenderer;
    public Sprite[] headLibrary;
    public Sprite[] bodyLibrary;

    public void ApplyVisual(IdentificationData data)
    {
        // An index past the end keeps the current sprite; negative indices are not guarded.
        if (data.Actual_HeadIndex < headLibrary.Length)
            headRenderer.sprite = headLibrary[data.Actual_HeadIndex];

        if (data.Actual_BodyIndex < bodyLibrary.Length)
            bodyRenderer.sprite = bodyLibrary[data.Actual_BodyIndex];
    }
}
