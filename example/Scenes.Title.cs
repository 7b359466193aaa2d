// The title, the day start before the desk, and the three ending scenes.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>A RectTransform of the given size on go.</summary>
    static GameObject Sized(GameObject go, float w, float h)
    {
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        return go;
    }

    /// <summary>
    /// Title puts GlobalDataManager, the SoundManager and SaveDummyCreator each on a root of its
    /// own, then builds the menu screens.
    /// </summary>
    static void Title()
    {
        Add<GlobalDataManager>(Go("GlobalData"));
        var snd = Go("Sound");
        var sounds = new List<SoundManager.Sound>();
        // Each of the five sound names gets a clip from Silence under the same name.
        foreach (var n in new[] { "remote_select", "captcha_success", "captcha_fail", "scanner_human", "scanner_machine" })
            sounds.Add(new SoundManager.Sound { name = n, clip = Silence(n) });
        Add<SoundManager>(snd, "sfxSource", snd.AddComponent<AudioSource>(), "sounds", sounds);
        Add<SaveDummyCreator>(Go("Dev"));

        var root = Go("Title");
        var ui = Add<TitleUIManager>(root);
        var clickClip = Silence("click", 0.2f);
        var click = Add<AudioSource>(root, "clip", clickClip, "playOnAwake", false);
        // Menu adds a label showing the button's name, TextHoverFade, and a ButtonClickSound on
        // the shared source. The click listener goes in before onClick, so it sounds first. A null
        // onClick leaves only the click, as for Beep.
        Button Menu(string name, GameObject parent, UnityAction onClick)
        {
            var b = Btn(name, parent);
            Label("Label", b.gameObject, name);
            Add<TextHoverFade>(b.gameObject);
            var s = Add<ButtonClickSound>(b.gameObject, "audioSource", click, "clickClip", clickClip);
            b.onClick.AddListener(s.PlayClick);
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        // Only the First screen is created active; Option, Second and Credit start inactive.
        // TitleScreenSwitcher gets all four in the order first, option, second, credit.
        var first = Go("First", root);
        Menu("NewGame", first, ui.NewGameButton);
        Menu("Continue", first, ui.ContinueButton);
        Menu("Option", first, ui.ShowOption);
        Menu("Credit", first, ui.ShowCredit);
        Menu("More", first, ui.ShowSecond);
        Menu("Quit", first, ui.QuitGame);

        var option = Go("Option", root, false);
        Add<SoundSettings>(Go("Volume", option));
        var beep = Menu("Beep", option, null);
        // Beep's PlayTest is added after Menu returns, so it runs after the click.
        beep.onClick.AddListener(Add<AnimalishBeep>(beep.gameObject).PlayTest);
        Menu("Back", option, ui.ShowFirst);

        var second = Go("Second", root, false);
        Menu("Start", second, ui.StartGameButton);
        Menu("Back", second, ui.ShowFirst);

        var credit = Go("Credit", root, false);
        // Viewport and Content are both 300 by 100, so the credit content starts out exactly
        // filling the view. CreditsAutoManualScroll also gets a CanvasGroup on the content.
        var view = Sized(Go("Viewport", credit), 300, 100);
        var list = Sized(Go("Content", view), 300, 100);
        Label("Line1", list, "Credits");
        Label("Line2", list, "Thanks for playing");
        Add<CreditsAutoManualScroll>(credit, "viewport", view, "content", list, "contentCanvasGroup", list.AddComponent<CanvasGroup>());
        Menu("Back", credit, ui.ShowFirst);

        Add<TitleScreenSwitcher>(root, "screens", new[] { first, option, second, credit });
    }

    /// <summary>
    /// OffGamePlay builds the day start: a queue of entrants, the desk, a siren to click, and a
    /// story canvas beside the game canvas.
    /// </summary>
    static void OffGamePlay()
    {
        var day = Go("Day");
        var story = Go("Story");
        var game = Go("Game");
        var dayText = Label("DayText", game);

        var world = Go("World");
        var queue = Go("Queue", world);
        // The three queue slots sit at x = -1, -2 and -3, matching the startFillCount of 3 given
        // to LineAnimation.
        for (int i = 0; i < 3; i++) Go("Slot" + i, queue).transform.position = new Vector3(-1 - i, 0, 0);
        var desk = Go("Desk", world);
        var siren = Go("Siren", world);
        siren.transform.position = new Vector3(0, 2, 0);
        siren.AddComponent<SpriteRenderer>().sprite = Blank("siren");

        // The entrant template, with body, head and dust children, lies under an inactive Prefabs
        // root. LineAnimation receives it as entrantPrefab.
        var prefabs = Go("Prefabs", null, false);
        var entrant = Go("Entrant", prefabs);
        Go("body", entrant).AddComponent<SpriteRenderer>();
        Go("head", entrant).AddComponent<SpriteRenderer>();
        var dust = Go("dust", entrant).AddComponent<SpriteRenderer>();
        dust.sprite = Blank("dust");
        Add<Entrant>(entrant);
        Add<RobotSpriteRandom>(entrant, "dustRenderer", dust,
            "bodySprites", new[] { Blank("body_a"), Blank("body_b"), Blank("body_c") },
            "headSprites", new[] { Blank("head_a"), Blank("head_b"), Blank("head_c") });

        var line = Add<LineAnimation>(world, "slotsRoot", queue, "startFillCount", 3, "entrantPrefab", entrant, "deskPos", desk);
        var loader = Add<DayStartAndSceneLoader>(day, "line", line, "dayText", dayText);
        var sirenClick = Add<SirenClick>(siren, "dayController", loader);

        var view = Sized(Go("Viewport", story), 300, 100);
        var content = Sized(Go("Content", view), 300, 60);
        Label("Text", content, "Story");
        var roll = Add<StoryRollingScroll>(story, "viewport", view, "content", content, "contentCanvasGroup", content.AddComponent<CanvasGroup>());
        // StoryCanvasToggle sits on Day. It disables the siren click as a game-side script and the
        // rolling scroll as a story-side script.
        var toggle = Add<StoryCanvasToggle>(day, "storyCanvas", story, "gameCanvas", game, "gameScriptsToDisable", new[] { sirenClick },
            "storyCanvasGroup", story.AddComponent<CanvasGroup>(), "storyScriptsToDisable", new[] { roll });
        Btn("X", story, toggle.CloseStoryWithoutSaving);
    }

    /// <summary>The fields the three ending directors share: the picture (image) under root, a disposed
    /// picture, the fade, the texts, two sources and their clips.</summary>
    static object[] Ending(GameObject root, string imageField, string image)
    {
        var pic = Go(image, root);
        pic.AddComponent<Image>().sprite = Blank(image);
        var disposed = Go("Disposed", root, false);
        disposed.AddComponent<Image>().sprite = Blank("disposed");
        var fade = Go("Fade", root).AddComponent<Image>();
        fade.color = Color.black;
        return new object[] { imageField, pic, "disposedImageRoot", disposed, "fadeImage", fade,
            "systemText", Label("System", root), "stampText", Label("Stamp", root),
            "warningSource", Go("Warning", root).AddComponent<AudioSource>(), "sfxSource", Go("Sfx", root).AddComponent<AudioSource>(),
            "warningClip", Silence("warning", 1f), "heartStopClip", Silence("heart_stop"), "stampClip", Silence("stamp") };
    }

    static void EndingBankruptcy()
    {
        var root = Go("Ending");
        Add<BankruptcyEndingDirector>(root, Ending(root, "bankruptcyImageRoot", "Bankrupt"));
    }

    static void EndingHuman()
    {
        var root = Go("Ending");
        Add<HumanEndingDirector>(root, Ending(root, "endingImageRoot", "Human"));
    }

    /// <summary>
    /// The day-clear ending builds its own three panels; Line and Clear start inactive. The gunshot
    /// clip is both the source's clip and the director's gunshotClip.
    /// </summary>
    static void EndingDayClear()
    {
        var root = Go("Ending");
        var narration = Go("Narration", root);
        var ending = Go("Line", root, false);
        var clear = Go("Clear", root, false);
        var gun = Silence("gunshot");
        Add<DayClearEndingDirector>(root, "panelNarration", narration, "panelEnding", ending, "panelClear", clear,
            "narrationText", Label("Text", narration), "endingLineText", Label("Text", ending), "clearText", Label("Text", clear),
            "sfxSource", Add<AudioSource>(Go("Sfx", root), "clip", gun, "playOnAwake", false), "gunshotClip", gun);
    }
}
