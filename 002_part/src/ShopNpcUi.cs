using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class ShopNpcUi : MonoBehaviour, IPointerClickHandler
{
    [Header("UI")]
    public TextMeshProUGUI dialogueText;

    [Header("대사들")]
    [TextArea] public List<string> dialogues = new List<string>
    {
        "흥! 돈이나 바칠 것이지!",
        "필요할 때만 와. 괜히 서성이지 마.",
    };


    public void OnPointerClick(PointerEventData eventData)
    {
        // Ignores clicks while the object is inactive in the hierarchy.
        if (!gameObject.activeInHierarchy) return;

        if (dialogueText != null)
            dialogueText.text = "";

        SpeakRandom();
    }

    public void SpeakRandom()
    {
        if (dialogueText == null || dialogues == null || dialogues.Count == 0)
        {
            Debug.LogWarning("dialogueText 또는 dialogues가 비어 있습니다.");
            return;
        }

        // Integer Random.Range excludes the max, so idx stays within 0..Count-1.
        int idx = Random.Range(0, dialogues.Count);
        dialogueText.text = dialogues[idx];
    }
}
