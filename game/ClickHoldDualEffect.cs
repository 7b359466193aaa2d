/*
 * Shows two effect objects while a pointer is held on this UI element, as long as the condition
 * image is active in the hierarchy at press time; releasing or leaving the element hides them
 * again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickHoldDualEffect : MonoBehaviour,
    IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    [Header("Condition Image")]
    public GameObject conditionImage;

    [Header("Effects (2개)")]
    public GameObject effectA;
    public GameObject effectB;

    /// <summary>
    /// Set only by a press that passed the condition, so StopEffects acts only on presses that
    /// actually showed the effects.
    /// </summary>
    bool isClicking;

    void Start()
    {
        HideAll();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (IsConditionOn())
        {
            isClicking = true;
            ShowAll();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        StopEffects();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // 마우스/손가락이 버튼 밖으로 나가면 꺼지게 (안전장치)
        StopEffects();
    }

    bool IsConditionOn()
    {
        return conditionImage != null && conditionImage.activeInHierarchy;
        // Canvas가 꺼져있으면 activeInHierarchy가 false라서 자동으로 안 켜짐
    }

    void StopEffects()
    {
        if (!isClicking) return;

        isClicking = false;

        HideAll();
    }

    void ShowAll()
    {
        // Unity's object truth test skips effects that are unassigned or destroyed.
        if (effectA) effectA.SetActive(true);
        if (effectB) effectB.SetActive(true);
    }

    void HideAll()
    {
        if (effectA) effectA.SetActive(false);
        if (effectB) effectB.SetActive(false);
    }
}
