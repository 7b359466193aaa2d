/*
 * Sets the head and body sprites from the libraries using the entrant's actual indices; an index
 * at or beyond a library's length leaves that sprite unchanged.
 */
using UnityEngine;

public class EntrantVisual : MonoBehaviour
{
    public SpriteRenderer headRenderer;
    public SpriteRenderer bodyRenderer;

    public Sprite[] headLibrary; // = EntrantManager.headSprites
    public Sprite[] bodyLibrary; // = EntrantManager.bodySprites

    public void ApplyVisual(IdentificationData data)
    {
        if (data.Actual_HeadIndex < headLibrary.Length)
            headRenderer.sprite = headLibrary[data.Actual_HeadIndex];

        if (data.Actual_BodyIndex < bodyLibrary.Length)
            bodyRenderer.sprite = bodyLibrary[data.Actual_BodyIndex];
    }
}
