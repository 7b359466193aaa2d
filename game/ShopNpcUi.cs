/*
 * Shows a randomly picked line from a list in a text element whenever the object is clicked, or
 * when SpeakRandom is called directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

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
        if (!gameObject.activeInHierarchy) return;

        if (dialogueText != null)
            dialogueText.text = "";

        SpeakRandom();
    }

    // ✅ 버튼/강제 테스트용도 유지
    public void SpeakRandom()
    {
        Debug.Log("NPC Clicked!");

        if (dialogues == null || dialogues.Count == 0 || dialogueText == null)
        {
            Debug.LogWarning("dialogueText 또는 dialogues가 비어 있습니다.");
            // A count of -1 in this log means the list itself is null, not empty.
            Debug.Log($"dialoguesCount={(dialogues == null ? -1 : dialogues.Count)}, dialogueTextNull={(dialogueText == null)}");
            return;
        }

        // The integer overload excludes the upper bound, so with 2 lines the index is 0 or 1.
        int index = Random.Range(0, dialogues.Count);

        dialogueText.gameObject.SetActive(true);
        dialogueText.text = dialogues[index];
    }
}
