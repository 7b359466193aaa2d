using UnityEngine;

/// <summary>
/// Shows or hides one target object from button events; an unset target is ignored.
/// </summary>
public class ImageToggleByButtons : MonoBehaviour
{
    [Header("Target Image")]
    public GameObject targetImage;

    public void ShowImage()
    {
        if (targetImage != null)
        {
            targetImage.SetActive(true);
        }
    }

    public void HideImage()
    {
        if (targetImage != null)
        {
            targetImage.SetActive(false);
        }
    }
}
