/*
 * Changes the color of the first text or image found on this object or its children to a hover
 * color when the pointer enters, and restores the color captured in Awake when it leaves;
 * subclasses can override HoverColor.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TextHoverFade : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    // 원래 색상
    protected Color originalColor;

    // 텍스트/이미지 자동 감지
    protected TMPro.TMP_Text tmpText;
    protected UnityEngine.UI.Text legacyText;
    protected UnityEngine.UI.Image image;

    protected void Awake()
    {
        // 자식까지 전부 허용 (텍스트가 자식에 있어도 잡히게)
        tmpText = GetComponentInChildren<TMPro.TMP_Text>(true);
        legacyText = GetComponentInChildren<UnityEngine.UI.Text>(true);
        image = GetComponentInChildren<UnityEngine.UI.Image>(true);

        // TMP text takes priority over legacy text, which takes priority over an image. SetColor
        // uses the same order, so the saved and restored color belong to the same component.
        if (tmpText != null) originalColor = tmpText.color;
        else if (legacyText != null) originalColor = legacyText.color;
        else if (image != null) originalColor = image.color;
        else Debug.LogWarning($"[TextHoverFade] Text/Image를 찾지 못했음: {name}");
    }

    protected virtual Color HoverColor
    {
        get
        {
            // 검은 텍스트면 호버 시 회색, 그 외(흰색 포함)는 검정
            bool isDarkText = originalColor.r < 0.3f && originalColor.g < 0.3f && originalColor.b < 0.3f;
            // For example, (0.2, 0.2, 0.2) becomes gray 0.4, while (0.2, 0.5, 0.2) or white
            // becomes black.
            return isDarkText ? new Color(0.4f, 0.4f, 0.4f, 1f) : Color.black;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        SetColor(HoverColor);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        SetColor(originalColor);
    }

    protected void SetColor(Color c)
    {
        if (tmpText != null) tmpText.color = c;
        else if (legacyText != null) legacyText.color = c;
        else if (image != null) image.color = c;
    }
}
