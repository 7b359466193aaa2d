using UnityEngine;
using UnityEngine.UI;

public class UI_MoveUpOnly : MonoBehaviour
{
    [Header("Move Target")]
    public RectTransform targetImage;   // 이미지 = 나 자신

    [Header("Move Amount")]
    public float moveUp = 200f;

    Vector2 startPos;
    bool moved;

    void Awake()
    {
        if (targetImage == null)
            targetImage = GetComponent<RectTransform>();

        startPos = targetImage.anchoredPosition;
    }

    public void MoveUp()
    {
        targetImage.anchoredPosition =
            new Vector2(startPos.x, startPos.y + moveUp);

        moved = true;
    }
}
