// The scenes, built in code as a scene file would build them: objects, components and their
// inspector fields, with blank placeholder sprites and clips.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStub;

public static partial class Scenes
{
    public static void Register()
    {
        Driver.RegisterScene("TitleScene", 0, Title);
        Driver.RegisterScene("Title", -1, Title);
        Driver.RegisterScene("Off_GamePlay", 1, OffGamePlay);
        Driver.RegisterScene("InspectionScene", 2, Inspection);
        Driver.RegisterScene("Ending_Bankruptcy", 3, EndingBankruptcy);
        Driver.RegisterScene("Ending_Human", 4, EndingHuman);
        Driver.RegisterScene("Ending_DayClear", 5, EndingDayClear);
    }

    /// <summary>A new object under parent (a root when null).</summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>Adds a component and sets its inspector fields from name, value pairs.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var c = go.AddComponent<T>();
        for (int i = 0; i + 1 < fields.Length; i += 2) Driver.Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    static TMP_Text Label(string name, GameObject parent, string text = "")
    {
        var t = Go(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent, UnityAction onClick = null)
    {
        var b = Go(name, parent).AddComponent<Button>();
        b.gameObject.AddComponent<Image>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>A blank placeholder sprite.</summary>
    static Sprite Blank(string name)
    {
        var s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    /// <summary>A silent placeholder clip of the given length.</summary>
    static AudioClip Silence(string name, float seconds = 0.5f)
    {
        int rate = AudioSettings.outputSampleRate;
        var c = AudioClip.Create(name, (int)(rate * seconds), 1, rate, false);
        c.SetData(new float[(int)(rate * seconds)], 0);
        return c;
    }
}
