using UnityEngine;

/// <summary>
/// Title screen switcher: one screen per TitleScreen value, and only the chosen one stays shown.
/// </summary>
public class TitleScreenSwitcher : MonoBehaviour
{
    public static TitleScreenSwitcher I { get; private set; }

    public enum TitleScreen { First, Option, Second, Credit }

    [SerializeField] private GameObject[] screens; // TitleScreen 순서대로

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
