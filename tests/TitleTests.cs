/*
 * Drives the title menu, the story intro, the siren and entrant line, the three ending directors,
 * the credits scroller, save persistence, the option-screen sounds and menu hover effects. Driver
 * loads scenes, advances frames or seconds of game time, and simulates clicks, keys and pointer
 * events. GlobalDataManager.Instance holds the money, day and inventory that scenes read, and
 * GameSaveSystem writes them to a save in the data folder. Restart rebuilds the world on that
 * folder, so values seen after it must have come from disk. Most checks depend on order: an input,
 * then a Driver.Run or Frame so the timed reaction has happened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;
using Toggle = CreditsAutoManualScroll.InputAction;

public class TitleTests : GameTest
{
    /// <summary>
    /// A property rather than a cached field, so every access after Restart sees whichever instance
    /// is current at that moment.
    /// </summary>
    static GlobalDataManager Data => GlobalDataManager.Instance;

    /// <summary>A restart: a fresh world on the same data folder, then the title.</summary>
    void Restart()
    {
        // The data path is set only after the reset and before the scene load, so that loading
        // reads the save from the same folder the earlier world wrote to.
        Driver.Reset();
        Driver.DataPath = DataDir;
        Driver.LoadScene("TitleScene");
    }

    /// <summary>The line's robots, front (nearest the desk) first.</summary>
    static List<Entrant> Line() => Driver.Roots.Select(g => g.GetComponent<Entrant>()).Where(e => e != null)
        .OrderByDescending(e => e.transform.position.x).ToList();

    /// <summary>
    /// Returns how far the transform's local y changed while the action ran; for the credits
    /// content a positive result means it scrolled upward.
    /// </summary>
    static float Moved(Transform t, Action act)
    {
        float y = t.localPosition.y;
        act();
        return t.localPosition.y - y;
    }

    /// <summary>
    /// Looks up a direct child by name; a missing child makes Find return null, and the test then
    /// fails on the GetComponent call.
    /// </summary>
    static SpriteRenderer Part(Component robot, string name) => robot.transform.Find(name).GetComponent<SpriteRenderer>();

    [Fact]
    public void TitleScreensNewGameContinueStartAndQuit()
    {
        Driver.LoadScene("TitleScene");
        // Each pair maps a first-screen button to the screen it opens, which need not share its
        // name: More opens Second.
        foreach (var (button, screen) in new[] { ("Option", "Option"), ("More", "Second"), ("Credit", "Credit") })
        {
            Click("Title/First/" + button);
            Assert.True(Active("Title/" + screen));
            Assert.False(Active("Title/First"));
            Click("Title/" + screen + "/Back");
            Assert.True(Active("Title/First"));
            Assert.False(Active("Title/" + screen));
        }
        Click("Title/First/Quit");
        Assert.True(Driver.QuitRequested);

        // UpdateMoney takes 1000 down to 700 and that value reaches the save, while the direct
        // assignment of 5 stays in memory only, so reading 700 afterwards proves the save was
        // loaded again.
        Data.UpdateMoney(-300);
        Data.currentMoney = 5;
        Click("Title/First/More");
        Click("Title/Second/Start");    // with a save: only loads it
        Assert.Equal("TitleScene", Driver.CurrentScene);
        Assert.Equal(700, Data.currentMoney);

        Data.currentMoney = 5;
        Click("Title/Second/Back");
        // Continue also reloads the save before entering gameplay, and it records which gameplay
        // scene was last used.
        Click("Title/First/Continue");
        Assert.Equal("Off_GamePlay", Driver.CurrentScene);
        Assert.Equal(700, Data.currentMoney);
        Assert.Equal("MainStage_TEACHING", PlayerPrefs.GetString(GameDataKeys.LastGameplayScene, ""));

        Driver.LoadScene("TitleScene");
        // Three sprays are added so the new game's emptied inventory can be checked against them.
        Data.AddItem(ShopItemType.Item_WashSpray, 3);
        Click("Title/First/NewGame");
        Assert.Equal("Off_GamePlay", Driver.CurrentScene);
        Click("World/Siren");    // at once: the new scene has started, so the story is up and the siren off
        // After 2.5 seconds the story is still up, because it waits for input or its own end.
        Driver.Run(2.5f);
        Assert.True(Active("Story"));
        Assert.Equal("Off_GamePlay", Driver.CurrentScene);
        // A new game resets money to 1000, empties every inventory count, writes that state to
        // disk and clears the last-scene preference, so the default "none" comes back.
        Assert.Equal(1000, Data.currentMoney);
        Assert.All(Data.inventory.Values, n => Assert.Equal(0, n));
        Assert.Equal(1000, GameSaveSystem.Load().currentMoney);
        Assert.Equal("none", PlayerPrefs.GetString(GameDataKeys.LastGameplayScene, "none"));

        Driver.LoadScene("TitleScene");
        Data.UpdateMoney(-300);
        // With the save file gone, Start can only begin a new game, and doing so writes a fresh
        // save.
        GameSaveSystem.DeleteSave();
        Click("Title/First/More");
        Click("Title/Second/Start");    // without a save: a new game
        Assert.Equal("Off_GamePlay", Driver.CurrentScene);
        Assert.Equal(1000, Data.currentMoney);
        Assert.True(GameSaveSystem.HasSave());
    }

    [Fact]
    public void StoryShownWithGamePausedSkippedBySpaceAndNotShownOnceSeen()
    {
        Driver.LoadScene("TitleScene");
        Click("Title/First/NewGame");
        // One frame lets the scene's start-up code show the story panel.
        Driver.Frame();
        Assert.True(Active("Story"));
        Assert.False(Active("Game"));
        // A siren click while the story is open is ignored, so the day banner stays hidden.
        Click("World/Siren");
        Assert.False(Find("Game/DayText").activeSelf);

        Driver.PressKey(KeyCode.Space);
        // Skipping the story takes a short close, so 0.3 seconds pass before its panel is checked
        // as gone.
        Driver.Run(0.3f);
        Assert.False(Active("Story"));
        Assert.True(Active("Game"));
        Assert.True(StoryProgress.HasSeenStory());
        Click("World/Siren");
        Assert.True(Active("Game/DayText"));

        // Once the story is marked seen, a fresh gameplay load goes straight to the game with the
        // siren already enabled.
        Driver.LoadScene("Off_GamePlay");
        Assert.False(Active("Story"));
        Assert.True(Active("Game"));
        Assert.True(Get<SirenClick>("World/Siren").enabled);
    }

    [Fact]
    public void StoryEndsByEnterClickOrRollingEnd_XClosesUnseen_RResets()
    {
        // While the story is open the siren is disabled, so it can't start a day underneath it.
        void Open()
        {
            Driver.LoadScene("Off_GamePlay");
            Assert.True(Active("Story"));
            Assert.False(Get<SirenClick>("World/Siren").enabled);
        }
        // Whatever closed the story, the siren comes back on; R then clears the seen flag so the
        // next Open shows the story again.
        void Ended(bool seen)
        {
            Driver.Run(0.3f);
            Assert.False(Active("Story"));
            Assert.True(Get<SirenClick>("World/Siren").enabled);
            Assert.Equal(seen, StoryProgress.HasSeenStory());
            Driver.PressKey(KeyCode.R);
            Assert.False(StoryProgress.HasSeenStory());
        }
        Open();
        // Closing with X hides the story without marking it seen, unlike the other three ways.
        Click("Story/X");
        Ended(false);
        Open();
        Driver.PressKey(KeyCode.Return);
        Ended(true);
        Open();
        Driver.PressMouse();
        Ended(true);
        Open();
        // Five seconds is not enough for the story to roll to its end; twelve seconds in total is.
        Driver.Run(5f);
        Assert.True(Active("Story"));
        Driver.Run(7f);
        Ended(true);
    }

    [Fact]
    public void SirenShowsSavedDayThenFrontEntrantWalksToDeskAndInspectionLoads()
    {
        Driver.LoadScene("TitleScene");
        Click("Title/First/NewGame");
        // Two completed days make the banner announce the third day.
        Data.CompleteDay();
        Data.CompleteDay();
        Driver.PressKey(KeyCode.Space);
        Driver.Run(0.3f);
        var line = Line();
        var start = line.Select(e => e.transform.position.x).ToArray();
        // The three entrants stand one unit apart, with the front one at x = -1.
        Assert.Equal(new[] { -1f, -2f, -3f }, start);

        Click("World/Siren");
        Assert.True(Active("Game/DayText"));
        Assert.Equal("3일차 시작하겠습니다", Text("Game/DayText"));
        // After 1.45 seconds the banner has gone, the front entrant has moved right to between
        // -0.9 and -0.1, and the others haven't moved.
        Driver.Run(1.45f);
        Assert.False(Active("Game/DayText"));
        Assert.InRange(line[0].transform.position.x, -0.9f, -0.1f);
        Assert.Equal(start.Skip(1), line.Skip(1).Select(e => e.transform.position.x));
        // Another half second brings the front entrant's arrival to the desk, which loads the
        // inspection scene.
        Driver.Run(0.5f);
        Assert.Equal("InspectionScene", Driver.CurrentScene);
    }

    /// <summary>An ending director's sequence: warning, typed text, fade, disposed image, stamp; only then a click goes to the title.</summary>
    void EndingReturnsToTitle(string scene, string image, string stamp)
    {
        Driver.LoadScene(scene);
        var warning = Get<AudioSource>("Ending/Warning");
        Assert.True(warning.isPlaying && warning.loop);
        Assert.Equal(0f, Get<Image>("Ending/Fade").color.a);
        Driver.Run(3f);
        Assert.EndsWith("폐기 기능을 실행합니다.]", Text("Ending/System"));
        // This first click comes after the system text has finished typing; it starts the fade
        // instead of leaving the scene.
        Driver.PressMouse();
        Assert.Equal(scene, Driver.CurrentScene);
        // Waits up to 300 frames for the stamp, so a broken sequence fails the test instead of
        // hanging it.
        for (int i = 0; i < 300 && !Active("Ending/Stamp"); i++) Driver.Frame();
        Assert.Equal(1f, Get<Image>("Ending/Fade").color.a);
        Assert.False(warning.isPlaying);
        Assert.False(Active("Ending/" + image));
        Assert.True(Active("Ending/Disposed"));
        Assert.Equal(stamp, Text("Ending/Stamp"));
        Assert.True(Get<AudioSource>("Ending/Sfx").isPlaying);
        // Only once the stamp is shown does a click return to the title.
        Driver.PressMouse();
        Assert.Equal("Title", Driver.CurrentScene);
    }

    [Fact]
    public void BankruptcyEndingReturnsToTitle() => EndingReturnsToTitle("Ending_Bankruptcy", "Bankrupt", "[폐기]");

    /// <summary>
    /// The two endings use differently spaced stamp texts, and each is compared exactly.
    /// </summary>
    [Fact]
    public void HumanEndingReturnsToTitle() => EndingReturnsToTitle("Ending_Human", "Human", "[ 폐기 ]");

    [Fact]
    public void DayClearNarrationByClicksTypedLineGunshotClearThenTitle()
    {
        Driver.LoadScene("Ending_DayClear");
        Assert.StartsWith("[마지막", Text("Ending/Narration/Text"));
        // The narration starts as a single line, and each click adds the next line after a line
        // break.
        Assert.DoesNotContain("\n", Text("Ending/Narration/Text"));
        Driver.PressMouse();
        Assert.Contains("\n[난", Text("Ending/Narration/Text"));
        Driver.PressMouse();
        Assert.True(Active("Ending/Line"));
        Assert.False(Active("Ending/Narration"));
        Driver.Run(0.2f);
        // After 0.2 seconds the line is still typing, with between one and ten characters shown.
        Assert.InRange(Text("Ending/Line/Text").Length, 1, 10);
        Driver.PressMouse();    // ignored while typing
        Driver.Run(1.2f);
        Assert.True(Active("Ending/Line"));
        Assert.Equal("[해당 검문관의 퇴직 절차를 진행합니다.]", Text("Ending/Line/Text"));

        // The clear panel's sound starts at once, but its text stays hidden for roughly three
        // seconds and clicks before then are ignored.
        Driver.PressMouse();
        Assert.True(Active("Ending/Clear"));
        Assert.True(Get<AudioSource>("Ending/Sfx").isPlaying);
        Assert.False(Active("Ending/Clear/Text"));
        Driver.PressMouse();    // no exit before [CLEAR]
        // After 2.8 seconds the scene hasn't changed; 0.3 seconds more shows [CLEAR], 3.1 seconds
        // in all.
        Driver.Run(2.8f);
        Assert.Equal("Ending_DayClear", Driver.CurrentScene);
        Driver.Run(0.3f);
        Assert.True(Active("Ending/Clear/Text"));
        Assert.Equal("[CLEAR]", Text("Ending/Clear/Text"));
        Driver.PressMouse();
        Assert.Equal("Title", Driver.CurrentScene);
    }

    [Fact]
    public void CreditsScrollFasterSlowerStopAtEndAndEscapeToTitle()
    {
        Driver.LoadScene("TitleScene");
        Click("Title/First/Credit");
        Driver.Run(0.1f);
        var content = Find("Title/Credit/Viewport/Content").transform;
        // Auto-scroll moves 30 units a second; Space holds it at 90, UpArrow at 60 and DownArrow
        // at 15, that is 3, 2 and 0.5 times the base speed.
        Assert.Equal(30f, Moved(content, () => Driver.Run(1f)), 0.5f);
        Assert.Equal(90f, Moved(content, () => Driver.HoldKey(KeyCode.Space, 1f)), 0.5f);
        Assert.Equal(60f, Moved(content, () => Driver.HoldKey(KeyCode.UpArrow, 1f)), 0.5f);
        Assert.Equal(15f, Moved(content, () => Driver.HoldKey(KeyCode.DownArrow, 1f)), 0.5f);
        // Five seconds at 90 would cover 450 units, more than the 360 from -220 to 140, so the
        // content is clamped at the end and stays there.
        Driver.HoldKey(KeyCode.Space, 5f);
        Assert.Equal(140f, content.localPosition.y, 0.01f);    // its bottom 40 above the viewport's top
        Assert.Equal(0f, Moved(content, () => Driver.Run(1f)));
        Click("Title/Credit/Back");
        Click("Title/First/Credit");
        Driver.Run(0.1f);
        // Reopening resets the content to -220; the 0.1 seconds of scrolling since then, about 3
        // units, is allowed for by the tolerance.
        Assert.Equal(-220f, content.localPosition.y, 3f);    // back at the bottom, scrolling again
        Assert.Equal(30f, Moved(content, () => Driver.Run(1f)), 0.5f);
        // With resetOnEnable turned off, reopening keeps the content where it was and fully
        // visible.
        Driver.Set(Get<CreditsAutoManualScroll>("Title/Credit"), "resetOnEnable", false);
        Click("Title/Credit/Back");
        Click("Title/First/Credit");
        Assert.Equal(1f, content.GetComponent<CanvasGroup>().alpha);    // not reset: shown where it was

        // Escape leaves the credits for the first title screen without changing the scene.
        Driver.PressKey(KeyCode.Escape);
        Assert.Equal("TitleScene", Driver.CurrentScene);
        Assert.True(Active("Title/First"));
        Assert.False(Active("Title/Credit"));
    }

    [Fact]
    public void CreditsActionsSwitchedOffIgnoreTheirKeys()
    {
        Driver.LoadScene("TitleScene");
        Click("Title/First/Credit");
        Driver.Run(0.1f);
        var content = Find("Title/Credit/Viewport/Content").transform;
        var credits = Get<CreditsAutoManualScroll>("Title/Credit");
        credits.SetEnabled(Toggle.SpeedUpFast, false);
        credits.SetEnabled(Toggle.ExitToTitle, false);
        // With the fast action off, Space gives only the base 30; UpArrow still doubles it, and
        // Escape no longer closes the credits.
        Assert.Equal(30f, Moved(content, () => Driver.HoldKey(KeyCode.Space, 1f)), 0.5f);
        Assert.Equal(60f, Moved(content, () => Driver.HoldKey(KeyCode.UpArrow, 1f)), 0.5f);
        Driver.PressKey(KeyCode.Escape);
        Assert.True(Active("Title/Credit"));

        // An action missing from the list counts as on; SetEnabled adds it.
        Driver.Set(credits, "inputToggles", new List<CreditsAutoManualScroll.InputToggleEntry>());
        credits.SetEnabled(Toggle.SlowDown, false);
        // With only SlowDown listed, and off, DownArrow falls back to 30, while Space and Escape,
        // now absent from the list, work again.
        Assert.Equal(30f, Moved(content, () => Driver.HoldKey(KeyCode.DownArrow, 1f)), 0.5f);
        Assert.Equal(90f, Moved(content, () => Driver.HoldKey(KeyCode.Space, 1f)), 0.5f);
        Driver.PressKey(KeyCode.Escape);
        Assert.False(Active("Title/Credit"));
    }

    [Fact]
    public void MoneyDayAndItemsSurviveARestartAndDummySaveIsWrittenOrDeleted()
    {
        Driver.LoadScene("TitleScene");
        Data.UpdateMoney(-250);
        Data.CompleteDay();
        Data.AddItem(ShopItemType.Item_WashSpray, 2);
        Data.AddItem(ShopItemType.ScannerChip);
        Restart();
        // 1000 minus 250 leaves 750, and one completed day makes the stage index 1.
        Assert.Equal(750, Data.currentMoney);
        Assert.Equal(1, Data.currentStageIndex);
        Assert.Equal(2, Data.inventory[ShopItemType.Item_WashSpray]);
        Assert.Equal(1, Data.inventory[ShopItemType.ScannerChip]);
        // The restored inventory has a slot for every ShopItemType but one.
        Assert.Equal(Enum.GetValues<ShopItemType>().Length - 1, Data.inventory.Count);

        // The dummy save keeps stage 1 but puts money back to 1000 and all item counts to zero.
        Get<SaveDummyCreator>("Dev").CreateDummySave();
        Restart();
        Assert.Equal(1, Data.currentStageIndex);
        Assert.Equal(1000, Data.currentMoney);
        Assert.All(Data.inventory.Values, n => Assert.Equal(0, n));
        Get<SaveDummyCreator>("Dev").DeleteSave();
        Assert.False(GameSaveSystem.HasSave());
    }

    [Fact]
    public void BrokenSaveGivesANewGame()
    {
        var file = Path.Combine(DataDir, "SaveFile.json");
        // Text that isn't JSON can't be read, so loading logs the broken-save message and starts a
        // new game, which is also written back to disk.
        File.WriteAllText(file, "{ not json");
        Driver.LoadScene("TitleScene");
        Assert.True(Logged("세이브 파일 깨짐"));
        Assert.Equal(1000, Data.currentMoney);
        Assert.Equal(1000, GameSaveSystem.Load().currentMoney);

        // Readable, but with more item types than counts.
        var data = new GameData { currentMoney = 5, currentStageIndex = 3 };
        data.itemTypes.AddRange(new[] { ShopItemType.Item_WashSpray, ShopItemType.ScannerChip });
        data.itemCounts.Add(4);
        GameSaveSystem.Save(data);
        // The log is cleared so the second Logged check can only pass on a new message.
        Log.Clear();
        Restart();
        Assert.True(Logged("세이브 파일 깨짐"));
        Assert.Equal(1000, Data.currentMoney);
        Assert.Equal(0, Data.currentStageIndex);
        Assert.Equal(0, Data.inventory[ShopItemType.Item_WashSpray]);
    }

    [Fact]
    public void TestBeepIsSynthesisedClickSoundPlaysAndMasterVolumeReachesSoundManager()
    {
        Driver.LoadScene("TitleScene");
        var click = Get<AudioSource>("Title");
        Assert.False(click.isPlaying);
        Click("Title/First/Option");
        Assert.True(click.isPlaying);

        Click("Title/Option/Beep");
        var beep = Get<AudioSource>("Title/Option/Beep");
        Assert.True(beep.isPlaying);
        Assert.Equal("AnimalishBeep", beep.clip.name);
        // Ten tones and ten gaps of 0.15 seconds make 3 seconds, so 72000 samples mean 24000
        // samples a second.
        Assert.InRange(beep.clip.samples, 72000, 72001);    // ten tones with their gaps, 0.15 s each
        var data = new float[beep.clip.samples];
        beep.clip.GetData(data, 0);
        // The peak lies between 0.1 and 0.9: audible, and below full scale.
        Assert.InRange(data.Max(Math.Abs), 0.1f, 0.9f);
        // At 3600 samples per 0.15 seconds, the first gap runs from 3600 to 7200; the checked
        // slice lies inside it, and sample 7300 falls in the second tone.
        Assert.All(data[5770..7190], s => Assert.Equal(0f, s));    // the first gap is silent
        Assert.NotEqual(0f, data[7300]);

        // The slider works on a 0 to 100 scale: 40 becomes a volume of 0.4 on the sound source.
        Get<SoundSettings>("Title/Option/Volume").OnMasterSliderChanged(40f);
        Assert.Equal(0.4f, Get<AudioSource>("Sound").volume, 0.0001f);
    }

    [Fact]
    public void MenuLabelsDarkenOnHoverAndRestore()
    {
        Driver.LoadScene("TitleScene");
        var button = Find("Title/First/NewGame");
        var label = Get<TMP_Text>("Title/First/NewGame/Label");
        Driver.PointerEnter(button);
        // On hover the label turns black while the button image stays white; leaving restores
        // white.
        Assert.Equal(Color.black, label.color);
        Assert.Equal(Color.white, button.GetComponent<Image>().color);
        Driver.PointerExit(button);
        Assert.Equal(Color.white, label.color);

        var dark = new GameObject("Dark");
        var text = dark.AddComponent<TextMeshProUGUI>();
        text.color = new Color(0.2f, 0.2f, 0.2f, 1f);
        dark.AddComponent<TextHoverFade>();
        // Text that is already dark is lightened to 0.4 on hover rather than darkened, and gets
        // back its own 0.2 colour afterwards.
        Driver.PointerEnter(dark);
        Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1f), text.color);
        Driver.PointerExit(dark);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1f), text.color);
    }

    [Fact]
    public void LineRobotsGetRandomLooksDustToggleAndHierarchyPaths()
    {
        Driver.LoadScene("Off_GamePlay");
        Driver.Frame();
        var line = Line();
        Assert.Equal(3, line.Count);
        foreach (var r in line)
        {
            Assert.Matches("^head_[abc]$", Part(r, "head").sprite.name);
            Assert.Matches("^body_[abc]$", Part(r, "body").sprite.name);
        }
        var robot = line[0].GetComponent<RobotSpriteRandom>();
        var seen = new HashSet<string>();
        // Thirty randomizations have to produce all three head and all three body sprites, six
        // names in all.
        for (int i = 0; i < 30; i++)
        {
            robot.Randomize();
            seen.Add(Part(robot, "head").sprite.name);
            seen.Add(Part(robot, "body").sprite.name);
        }
        Assert.Equal(6, seen.Count);

        robot.SetDust(false);
        Assert.False(Part(robot, "dust").enabled);
        // Turning the dust off on a scene instance leaves the prefab's dust renderer enabled.
        Assert.True(Part(Find("Prefabs/Entrant").transform, "dust").enabled);
        robot.SetDust(true);
        Assert.True(Part(robot, "dust").enabled);
        var bare = new GameObject("Bare").AddComponent<RobotSpriteRandom>();    // no dustRenderer: Sprite_Body/Sprite_Dust
        var dust = new GameObject("Sprite_Dust");
        dust.transform.SetParent(new GameObject("Sprite_Body").transform);
        dust.transform.parent.SetParent(bare.transform);
        bare.SetDust(false);
        // In the fallback the dust GameObject is deactivated, not just a renderer disabled.
        Assert.False(dust.activeSelf);

        var head = Part(robot, "head").transform;
        // The path is built from the transform's names, joined by slashes, starting at its root.
        Assert.Equal("Entrant(Clone)/head", head.GetHierarchyPath());
        Assert.Equal("Story/Viewport/Content/Text", Find("Story/Viewport/Content/Text").transform.GetHierarchyPath());
        UnityEngine.Object.Destroy(robot.gameObject);
        // Destroy takes effect at the end of the frame, so one frame must pass before the path of
        // the destroyed head reads "(null)".
        Driver.Frame();
        Assert.Equal("(null)", head.GetHierarchyPath());
    }
}
