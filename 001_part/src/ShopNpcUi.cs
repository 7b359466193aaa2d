using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// Clicking the NPC shows one random line from dialogues.
/// </summary>
public class ShopNpcUi : MonoBehaviour, IPointerClickHandler
{
    [Header("UI")]
    public TextMeshProUGUI dialogueText;

    [TextArea]
    public List<string> dialogues = new List<string>();

    public void OnPointerClick(PointerEventData eventData)
    {
        // Empty list or no text field leaves the dialogue unchanged.
        if (dialogues == null || dialogues.Count == 0 || dialogueText == null)
            return;

        // The int overload excludes the upper bound, so the index always stays in range.
        int index = Random.Range(0, dialogues.Count);

        dialogueText.gameObject.SetActive(true);
        dialogueText.text = dialogues[index];
    }

    // ✅ 버튼/강제 테스트용도 유지
    public void SpeakRandom()
    {
        Debug.Log("NPC Clicked!");

        if (dialogues == null || dialogues.Count == 0 || dialogueText == null)
        {
            Debug.Log($"dialoguesCount={(dialogues == null ? -1 : dialogues.Count)}, dialogueTextNull={(dialogueText == null)}");
            return;
        }

        int index = Random.Range(0, dialogues.Count);

        dialogueText.gameObject.SetActive(true);
        dialogueText.text = dialogues[index];
    }
}
