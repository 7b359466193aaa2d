using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// While held, shows exactly one randomly chosen result image and the effect image; release or
/// leaving hides them all.
/// </summary>
public class HoldButtonRandomResultOnlyWhileHolding : MonoBehaviour,
    IPointerDownHandler,
    IPointerUpHandler,
    IPointerExitHandler
{
    [Header("Optional: Effect Image (shown while holding)")]
    public Image effectImage;

    [Header("Result Images (Size = 3)")]
    public Image[] resultImages;

    [Header("Optional Condition")]
    public GameObject conditionImage;

    private int currentIndex = -1;

    void Start()
    {
        HideAll();

        if (effectImage != null)
        {
            // Shown images must not catch the pointer, or one appearing over the button could end
            // the hold through a pointer exit.
            effectImage.raycastTarget = false;
        }

        if (resultImages != null)
        {
            foreach (Image img in resultImages)
            {
                if (img != null)
                {
                    img.raycastTarget = false;
                }
            }
        }
    }

    void Update()
    {
        if (!gameObject.activeInHierarchy)
        {
            HideAll();
        }
    }

    void OnDisable()
    {
        // Update does not run on an inactive object, so a hold cut short by deactivation ends here.
        HideAll();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!gameObject.activeInHierarchy)
            return;

        // A missing condition object counts as met.
        if (conditionImage != null && !conditionImage.activeInHierarchy)
            return;

        if (effectImage != null)
        {
            effectImage.gameObject.SetActive(true);
            // Last sibling draws above the others under the same parent.
            effectImage.transform.SetAsLastSibling();
        }

        // 홀드 시작: 랜덤 선택
        ShowRandomResult();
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

    void ShowRandomResult()
    {
        // Clear any earlier pick first so at most one result is visible.
        HideResults();

        if (resultImages == null || resultImages.Length == 0)
            return;

        // A new pick is made on every press, so consecutive holds can show the same result.
        // Integer Range excludes the upper bound, so with three images the index is 0, 1 or 2.
        currentIndex = Random.Range(0, resultImages.Length);

        Image selected = resultImages[currentIndex];

        if (selected != null)
        {
            selected.gameObject.SetActive(true);
            selected.transform.SetAsLastSibling();
        }
    }

    void HideResults()
    {
        if (resultImages == null)
            return;

        for (int i = 0; i < resultImages.Length; i++)
        {
            if (resultImages[i] != null)
                resultImages[i].gameObject.SetActive(false);
        }

        currentIndex = -1;
    }

    void HideAll()
    {
        if (effectImage != null)
            effectImage.gameObject.SetActive(false);

        HideResults();
    }
}
