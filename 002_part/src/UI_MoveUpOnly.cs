using UnityEngine;

public class UI_MoveUpOnly : MonoBehaviour
{
    [Header("Move Target")]
    public RectTransform targetImage;   // 움직일 이미지

    [Header("Move Amount")]
    public float moveUp = 50f;          // 단순히 위로 몇 픽셀 이동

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

        // 현재 위치에서 위로 이동
        Vector2 currentPos = targetImage.anchoredPosition;
        // Moves by anchoredPosition, so the shift is relative to the anchors; repeated clicks keep
        // stacking, e.g. three clicks at 50 move 150 up.
        targetImage.anchoredPosition = currentPos + new Vector2(0, moveUp);

        Debug.Log($"{targetImage.name}가 {moveUp}만큼 위로 이동했습니다.");
    }
}
