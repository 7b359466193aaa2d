// The shared set-up of the tests: a fresh world, a fresh persistent-data folder, seeded Random and
// the example's scenes, with the log lines collected.
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    protected readonly string DataDir = Directory.CreateTempSubdirectory("game-test").FullName;

    protected GameTest()
    {
        Driver.Reset();
        Driver.DataPath = DataDir;
        UnityEngine.Random.InitState(1);
        Scenes.Register();
        Driver.Log += Log.Add;
    }

    public void Dispose()
    {
        Driver.Log -= Log.Add;
        Driver.Reset();
        Directory.Delete(DataDir, true);
    }

    protected static GameObject Find(string path) => Driver.Find(path) ?? throw new ArgumentException("no object at " + path);
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
    protected static string Text(string path) => Get<TMP_Text>(path).text;
    protected static bool Active(string path) => Find(path).activeInHierarchy;

    /// <summary>Clicks the object at path, then runs one frame so a scene load it asks for completes.</summary>
    protected static void Click(string path)
    {
        Driver.Click(Find(path));
        Driver.Frame();
    }

    protected bool Logged(string part) => Log.Exists(l => l.Contains(part));

    /// <summary>From the title: a new game, the story skipped and the siren, up to the inspection scene.</summary>
    protected void PlayToDesk()
    {
        Driver.LoadScene("TitleScene");
        Click("Title/First/NewGame");
        Driver.PressKey(KeyCode.Space);
        Driver.Run(0.5f);
        Click("World/Siren");
        Driver.Run(10f);
        Assert.Equal("InspectionScene", Driver.CurrentScene);
    }
}
