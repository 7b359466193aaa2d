using UnityEngine;

/// <summary>
/// Title screen switcher: one screen per S0 entry, and only the chosen one stays shown.
/// </summary>
public class USM : MonoBehaviour
{
    public static USM I { get; private set; }

    public enum S0 { First, Option, Second, Credit }

    [SerializeField] private GameObject[] screens; // S0 순서대로

    void Awake()
    {
        I = this;
    }

    public void SwitchAbs(int index)
    {
        for (int i = 0; i < screens.Length; i++)
            screens[i].SetActive(i == index);
    }
}
