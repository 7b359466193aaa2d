using UnityEngine;
using UnityEngine.UI;

public class ScrollViewController : MonoBehaviour
{
    public ScrollRect scrollRect;
    public float scrollSpeed = 0.3f;
    public void ScrollUp()
    {
        // ScrollRect clamps normalized position to 0..1, so 0.3 moves about a third of the range
        // per press.
        scrollRect.verticalNormalizedPosition += scrollSpeed;
    }

    public void ScrollDown()
    {
        scrollRect.verticalNormalizedPosition -= scrollSpeed;
    }
}
