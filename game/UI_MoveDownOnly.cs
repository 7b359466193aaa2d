/*
 * Moves a UI element down from the position saved in Awake; because each call starts from that
 * position, repeated calls do not stack, e.g. y 50 with 200 gives -150.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_MoveDownOnly : MonoBehaviour
{
    [Header("Move Target")]
    public RectTransform targetImage;

    [Header("Move Amount")]
    public float moveDown = 200f;

    Vector2 startPos;
    bool moved;

    void Awake()
    {
        if (targetImage == null)
            targetImage = GetComponent<RectTransform>();

        startPos = targetImage.anchoredPosition;
    }

    public void MoveDown()
    {
        if (targetImage != null)
        {
            targetImage.anchoredPosition =
                new Vector2(startPos.x, startPos.y - moveDown);
        }

        moved = true;
    }
}
