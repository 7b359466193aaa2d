using UnityEngine;

/// <summary>
/// Shows an entrant's real head and body; indexes must be inside both library arrays.
/// </summary>
public class EntrantVisual : MonoBehaviour
{
    public SpriteRenderer headRenderer;
    public SpriteRenderer bodyRenderer;

    /// <summary>
    /// The libraries must match EntrantManager's sprite arrays in order, since the indexes come
    /// from those arrays.
    /// </summary>
    public Sprite[] headLibrary; // = EntrantManager.headSprites
    public Sprite[] bodyLibrary; // = EntrantManager.bodySprites

    public void ApplyVisual(IdentificationData data)
    {
        headRenderer.sprite = headLibrary[data.Actual_HeadIndex];
        bodyRenderer.sprite = bodyLibrary[data.Actual_BodyIndex];
    }
}
