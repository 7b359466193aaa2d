/*
 * Turns a money label to the bankruptcy color when EndingManager raises OnBankruptcyWarning, and
 * back to the normal color when SetNormal is called. The handler is attached only while the
 * component is enabled, and either text reference may be null.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MoneyUIColorOnBankruptcy : MonoBehaviour
{
    [Header("Refs (둘 중 하나만 넣어도 됨)")]
    [SerializeField] private TMP_Text tmpText;   // TextMeshPro - Text (UI)
    [SerializeField] private Text uiText;        // 일반 UI Text

    [Header("Colors")]
    [SerializeField] private Color normalColor = Color.white;
    [SerializeField] private Color bankruptcyColor = Color.red;

    /// <summary>
    /// Unity runs this in the editor when the component is added or reset; a missing component
    /// leaves its field null.
    /// </summary>
    private void Reset()
    {
        // 같은 오브젝트에서 자동으로 찾아보기
        tmpText = GetComponent<TMP_Text>();
        uiText = GetComponent<Text>();
    }

    private void OnEnable()
    {
        EndingManager.OnBankruptcyWarning += TurnRed;
    }

    /// <summary>
    /// Detaching matters because the event is static and would otherwise keep calling a disabled or
    /// destroyed label.
    /// </summary>
    private void OnDisable()
    {
        EndingManager.OnBankruptcyWarning -= TurnRed;
    }

    /// <summary>
    /// Nothing in this class undoes TurnRed, so a caller must invoke this to restore the color.
    /// </summary>
    public void SetNormal()
    {
        if (tmpText != null) tmpText.color = normalColor;
        if (uiText != null) uiText.color = normalColor;
    }

    private void TurnRed()
    {
        if (tmpText != null) tmpText.color = bankruptcyColor;
        if (uiText != null) uiText.color = bankruptcyColor;
    }
}
