using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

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

        ShowRandomResult();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        HideAll();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        HideAll();
    }

    void ShowRandomResult()
    {
        // Clear any earlier pick first so at most one result is visible.
        HideResults();

        if (resultImages == null || resultImages.Length == 0)
            return;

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
