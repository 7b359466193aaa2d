/*
 * Hides the assigned object when the scene starts, then shows or hides it on request, doing
 * nothing while no object is assigned.
 */
using UnityEngine;

public class ImageToggleByButtons : MonoBehaviour
{
    [Header("Target Image")]
    public GameObject targetImage; // 켜거나 끌 이미지

    void Start()
    {
        if (targetImage != null)
            targetImage.SetActive(false); // 처음엔 숨김
    }

    public void ShowImage()
    {
        if (targetImage == null) return;
        targetImage.SetActive(true);
    }

    public void HideImage()
    {
        if (targetImage == null) return;
        targetImage.SetActive(false);
    }
}
