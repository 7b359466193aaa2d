/*
 * Moves a scroll view's vertical position by a fixed step per button press, clamped to the 0–1
 * range where 1 is the top; for example, 0.95 plus 0.1 stops at 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewController : MonoBehaviour
{
    public ScrollRect scrollRect;
    public float scrollSpeed = 0.1f; // 스크롤 속도

    // 위쪽으로 스크롤
    public void ScrollUp()
    {
        scrollRect.verticalNormalizedPosition += scrollSpeed;
        scrollRect.verticalNormalizedPosition = Mathf.Clamp01(scrollRect.verticalNormalizedPosition); // 0~1로 유지
    }

    // 아래쪽으로 스크롤
    public void ScrollDown()
    {
        scrollRect.verticalNormalizedPosition -= scrollSpeed;
        scrollRect.verticalNormalizedPosition = Mathf.Clamp01(scrollRect.verticalNormalizedPosition); // 0~1로 유지
    }
}
