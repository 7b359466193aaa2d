using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Entrant : MonoBehaviour
{
    /// <summary>
    /// A Transform slot assigned in the Inspector.
    /// </summary>
    public Transform targetSlot;
}
