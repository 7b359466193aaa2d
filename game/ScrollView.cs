/*
 * Component with an Inspector-editable ScrollRect reference and float speed value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollView : MonoBehaviour
{
    public ScrollRect scrollRect;
    public float speed;
}
