using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Shows two effects while held, but only if the condition object is active in the hierarchy at
/// press time.
/// </summary>
public class ClickHoldDualEffect : MonoBehaviour,
    IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    [Header("Condition Image")]
    public GameObject conditionImage;

    [Header("Effects (2개)")]
    public GameObject effectA;
    public GameObject effectB;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (IsConditionOn())
        {
            ShowAll();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        HideAll();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // 마우스/손가락이 버튼 밖으로 나가면 꺼지게 (안전장치)
        HideAll();
    }

    bool IsConditionOn()
    {
        // activeInHierarchy is false when any parent is off, so a hidden canvas blocks the
        // effects.
        return conditionImage != null && conditionImage.activeInHierarchy;
        // Canvas가 꺼져있으면 activeInHierarchy가 false라서 자동으로 안 켜짐
    }

    void ShowAll()
    {
        if (effectA != null) effectA.SetActive(true);
        if (effectB != null) effectB.SetActive(true);
    }

    void HideAll()
    {
        if (effectA != null) effectA.SetActive(false);
        if (effectB != null) effectB.SetActive(false);
    }
}
