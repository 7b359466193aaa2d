using UnityEngine;
using UnityEngine.UI;

public class UI_MoveUpOnly : MonoBehaviour
{
    [Header("Move Target")]
    public RectTransform targetImage;   // 이미지 = 나 자신

    [Header("Move Amount")]
    // 단순히 위로 몇 픽셀 이동
    public float moveUp = 200f;

    Vector2 startPos;
    bool moved;

    void Awake()
    {
        if (targetImage == null)
            targetImage = GetComponent<RectTransform>();

        startPos = targetImage.anchoredPosition;
    }

    /// <summary>
    /// 버튼 클릭 시 이미지만 위로 이동시키는 함수
    /// </summary>
    public void MoveUp()
    {
        if (targetImage == null)
        {
            Debug.LogWarning("targetImage가 비어 있습니다! Inspector에서 연결하세요.");
            return;
        }

        targetImage.anchoredPosition =
            new Vector2(startPos.x, startPos.y + moveUp);

        moved = true;

        Debug.Log($"{targetImage.name}가 {moveUp}만큼 위로 이동했습니다.");
    }
}
