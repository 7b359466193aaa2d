// The start: plays the host's part. It builds each scene in code (Scenes.cs), starts at the title,
// runs the frames and takes typed commands from standard input, one a line (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;

public static class Program
{
    public static void Main()
    {
        Driver.Log += line => Console.WriteLine(line);
        Driver.SceneLoaded += name => Console.WriteLine($"[scene] {name}");
        Scenes.Register();
        Driver.LoadScene("TitleScene");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#")) continue;
            if (a[0] == "quit") break;
            try { Console.Write(Run(a)); }
            catch (Exception ex) { Console.WriteLine($"! {ex.Message}"); }
            if (Driver.QuitRequested) break;
        }
    }

    /// <summary>Runs one command; returns what it prints beside the log lines.</summary>
    public static string Run(string[] a)
    {
        float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
        switch (a[0])
        {
            // A pointer event, then one frame, so that a scene load it asks for completes.
            case "click": Driver.Click(Path(a[1])); Driver.Frame(); break;
            case "down": Driver.PointerDown(Path(a[1])); Driver.Frame(); break;
            case "up": Driver.PointerUp(Path(a[1])); Driver.Frame(); break;
            case "enter": Driver.PointerEnter(Path(a[1])); Driver.Frame(); break;
            case "exit": Driver.PointerExit(Path(a[1])); Driver.Frame(); break;
            case "key": Driver.PressKey(Enum.Parse<KeyCode>(a[1])); break;
            case "hold": Driver.HoldKey(Enum.Parse<KeyCode>(a[1]), F(2)); break;
            case "mouse": Driver.PressMouse(); break;
            case "wait": Driver.Run(F(1)); break;
            case "call": return Call(Path(a[1]), a[2], a[3], a.Skip(4).ToArray());
            case "scene": Driver.LoadScene(a[1]); break;
            case "seed": UnityEngine.Random.InitState(int.Parse(a[1])); break;
            case "show": return Show(a.Length > 1 ? a[1] : null);
            default: return $"? unknown command {a[0]}\n";
        }
        return "";
    }

    static GameObject Path(string path) => Driver.Find(path) ?? throw new ArgumentException($"no object at {path}");

    /// <summary>What an inspector-wired event or a context menu item does: the named method of the named component.</summary>
    static string Call(GameObject go, string component, string method, string[] args)
    {
        var c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == component)
            ?? throw new ArgumentException($"no {component} on {go.name}");
        var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .First(x => x.Name == method && x.GetParameters().Length == args.Length);
        var ps = m.GetParameters();
        object[] values = args.Select((v, i) => ps[i].ParameterType.IsEnum ? Enum.Parse(ps[i].ParameterType, v)
            : Convert.ChangeType(v, ps[i].ParameterType, CultureInfo.InvariantCulture)).ToArray();
        return m.Invoke(c, values) is object r ? r + "\n" : "";
    }

    /// <summary>The active objects under path (or every root) with their texts, sprites, colours, positions and playing clips.</summary>
    public static string Show(string path)
    {
        var roots = path == null ? Driver.Roots : new() { Path(path) };
        var sb = new System.Text.StringBuilder();
        void Walk(Transform t)
        {
            if (!t.gameObject.activeInHierarchy) return;
            var parts = new System.Collections.Generic.List<string> { t.GetHierarchyPath() };
            parts.Add($"pos={t.localPosition}");
            foreach (var c in t.GetComponents<Component>())
            {
                if (c is TMP_Text tm) parts.Add($"text=\"{tm.text}\" color={tm.color}");
                else if (c is Text tx) parts.Add($"text=\"{tx.text}\" color={tx.color}");
                else if (c is Image im && im.enabled) parts.Add($"image={im.sprite?.name} color={im.color}");
                else if (c is ScrollRect sc) parts.Add($"scroll={sc.verticalNormalizedPosition:F2}");
                else if (c is CanvasGroup cg) parts.Add($"alpha={cg.alpha:F2}");
                else if (c is SpriteRenderer sr && sr.enabled) parts.Add($"sprite={sr.sprite?.name}");
                else if (c is AudioSource au) parts.Add($"volume={au.volume:F2}" + (au.isPlaying ? $" playing={au.clip?.name}" : ""));
            }
            sb.AppendLine(string.Join("  ", parts));
            foreach (Transform child in t) Walk(child);
        }
        foreach (var r in roots) Walk(r.transform);
        return sb.ToString();
    }
}
