using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows both effects only while the pointer is held on this object and the condition image is
/// active in the hierarchy.
/// </summary>
public class ClickHoldDualEffect : MonoBehaviour,
    IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    [Header("Condition Image")]
    public GameObject conditionImage;

    [Header("Effects (2개)")]
    public GameObject effectA;
    public GameObject effectB;

    bool isClicking;

    void Start()
    {
        if (effectA) effectA.SetActive(false);
        if (effectB) effectB.SetActive(false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A missing or hidden condition image makes the press a no-op, so no effect turns on and
        // isClicking stays false.
        if (conditionImage == null || !conditionImage.activeInHierarchy)
            return;

        isClicking = true;

        if (effectA) effectA.SetActive(true);
        if (effectB) effectB.SetActive(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        StopEffects();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        StopEffects();
    }

    void StopEffects()
    {
        // Up and exit both arrive after one press; the flag makes the second call do nothing.
        if (!isClicking) return;

        isClicking = false;

        if (effectA) effectA.SetActive(false);
        if (effectB) effectB.SetActive(false);
    }
}
