using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// While held, shows exactly one randomly chosen result image and the effect image; release or
/// leaving hides them all.
/// </summary>
public class HoldButtonRandomResultOnlyWhileHolding : MonoBehaviour,
    IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    [Header("Optional: Effect Image (shown while holding)")]
    public Image effectImage;

    [Header("Result Images (Size = 3)")]
    public Image[] resultImages;

    /// <summary>
    /// conditionImage is not read anywhere here.
    /// </summary>
    [Header("Optional Condition")]
    public GameObject conditionImage;

    public void OnPointerDown(PointerEventData eventData)
    {
        // 홀드 시작: 랜덤 선택
        if (resultImages == null || resultImages.Length == 0)
            return;

        // A new pick is made on every press, so consecutive holds can show the same result.
        int idx = Random.Range(0, resultImages.Length);

        for (int i = 0; i < resultImages.Length; i++)
        {
            if (resultImages[i] != null)
                resultImages[i].gameObject.SetActive(i == idx);
        }

        if (effectImage != null)
            effectImage.gameObject.SetActive(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        HideAll();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // 손가락이 버튼 밖에서 떼지면 Up이 안 들어올 수 있어서 안전장치
        HideAll();
    }

    void HideAll()
    {
        if (resultImages != null)
        {
            for (int i = 0; i < resultImages.Length; i++)
            {
                if (resultImages[i] != null)
                    resultImages[i].gameObject.SetActive(false);
            }
        }

        if (effectImage != null)
            effectImage.gameObject.SetActive(false);
    }
}
