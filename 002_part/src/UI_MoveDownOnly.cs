using UnityEngine;

/// <summary>
/// Each call moves the target down again, so repeated calls accumulate.
/// </summary>
public class UI_MoveDownOnly : MonoBehaviour
{
    [Header("Move Target")]
    public RectTransform targetImage;

    [Header("Move Amount")]
    public float moveDown = 50f;

    public void MoveDown()
    {
        if (targetImage != null)
        {
            // Example: with 50, three calls move it 150 units down.
            targetImage.anchoredPosition += new Vector2(0f, -moveDown);
        }
    }
}
