// The inspection scene: the entrant at the desk, the remote console and its screens, the decision
// buttons, the manual, the shop with its NPC, the item bar and the tools.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the desk scene from top to bottom. Components that others bind to are made first:
    /// EntrantManager before the decision buttons, RemoteControlManager before the check buttons,
    /// and ToolManager before the tool listeners. Each Add call passes field names paired with
    /// their values.
    /// </summary>
    static void Inspection()
    {
        // Persistent managers stand on roots of their own (DontDestroyOnLoad keeps roots only).
        var economy = Add<EconomyManager>(Go("Economy"));
        Add<ItemManager>(Go("Items"));
        // StageManager and LevelManager share this one object, which EndingManager also receives
        // as its stage. TutorialManager joins it when currentStageIndex is 0, and also when
        // GlobalDataManager.Instance is null.
        var stage = Go("Stage");
        Add<StageManager>(stage);
        Add<LevelManager>(stage);
        // The tutorial's five entrants come on the first day only.
        if (GlobalDataManager.Instance == null || GlobalDataManager.Instance.currentStageIndex == 0)
            Add<TutorialManager>(stage);

        // The same four head and four body arrays go to EntrantManager and to the photo's
        // EntrantVisual, so one index picks the same pair in each.
        var heads = Enumerable.Range(0, 4).Select(i => Blank("head" + i)).ToArray();
        var bodies = Enumerable.Range(0, 4).Select(i => Blank("body" + i)).ToArray();
        var entrant = Go("Entrant");
        var body = Go("Body", entrant);
        // The stain template hangs under a Prefabs root that is made inactive, so it neither shows
        // nor runs. EntrantManager receives it as stainPrefab.
        var stain = Go("Stain", Go("Prefabs", null, false));
        stain.AddComponent<SpriteRenderer>().sprite = Blank("stain");
        Add<Stain>(stain);
        var em = Add<EntrantManager>(entrant, "headRenderer", Go("Head", entrant).AddComponent<SpriteRenderer>(),
            "bodyRenderer", body.AddComponent<SpriteRenderer>(), "headSprites", heads, "bodySprites", bodies,
            "stainPrefab", stain, "bodyTransform", body.transform);
        // playOnAwake false keeps the voice silent as the scene starts. Both filters sit on the
        // source's own object, where Unity applies filters to that source.
        var voice = Go("Voice", entrant);
        Add<AudioSource>(voice, "playOnAwake", false);
        voice.AddComponent<AudioLowPassFilter>();
        voice.AddComponent<AudioDistortionFilter>();
        Add<EntrantAudioFlavor>(voice);

        Add<EndingManager>(Go("Endings"), "economy", economy, "stage", stage, "entrant", entrant);
        var warning = Go("Warning");
        // The CanvasGroup, text and siren source all sit on the one Warning object, and the siren
        // source does not play on awake.
        Add<GameOverWarningDirector>(warning, "group", warning.AddComponent<CanvasGroup>(), "warningText", Label("Text", warning),
            "sirenSource", Add<AudioSource>(warning, "playOnAwake", false), "sirenClip", Silence("siren", 2f));

        // The screens the remote's checks light up, each lifted by the select mover.
        var screen = Go("Screen");
        var monitor = Label("Monitor", screen, "READY...");
        // Img makes a named child carrying an Image with the sprite Blank gives for that name.
        // Passing false creates the child inactive, which is how the state images below start
        // hidden.
        GameObject Img(string name, GameObject parent, bool active = true)
        {
            var g = Go(name, parent, active);
            g.AddComponent<Image>().sprite = Blank(name);
            return g;
        }
        var thermo = Img("Thermo", screen);
        var temp = Label("Text", thermo);
        temp.gameObject.SetActive(false);
        var sound = Img("Sound", screen);
        var captcha = Img("Captcha", screen);
        var remote = Img("Remote", null);
        // Every result image made here starts inactive: three temperature levels, three sound
        // states, pass and failed, and the five captcha timer images T1 to T5.
        var rc = Add<RemoteControlManager>(remote, "remoteMainPanel", remote, "monitorDisplayText", monitor,
            "temperYellowObj", Img("Yellow", thermo, false), "temperOrangeObj", Img("Orange", thermo, false),
            "temperRedObj", Img("Red", thermo, false), "temperText", temp,
            "soundNormalObj", Img("Normal", sound, false), "soundNoisyObj", Img("Noisy", sound, false),
            "soundHeartObj", Img("Heart", sound, false),
            "captchaPassObj", Img("Pass", captcha, false), "captchaFailedObj", Img("Failed", captcha, false),
            "captchaTimerImages", Enumerable.Range(1, 5).Select(i => Img("T" + i, captcha, false)).ToArray());
        // Holding on the sound meter or the captcha screen shows effects while the remote is open.
        Add<ClickHoldDualEffect>(sound, "conditionImage", remote, "effectA", Img("FxA", sound), "effectB", Img("FxB", sound));
        Add<HoldButtonRandomResultOnlyWhileHolding>(captcha, "conditionImage", remote, "effectImage", Img("Fx", captcha),
            "resultImages", Enumerable.Range(1, 3).Select(i => Img("R" + i, captcha)).ToArray());

        var options = new List<UI_RemoteSelectMover.Option>();
        // Check puts the button on the remote panel and pairs it with one MoveTarget, the
        // RectTransform of lift. The cast throws InvalidCastException if lift has only a plain
        // Transform. The order of the Check calls is the order of the options.
        void Check(string name, UnityAction onClick, GameObject lift) => options.Add(new UI_RemoteSelectMover.Option
        {
            button = Btn(name, remote, onClick),
            targets = new[] { new UI_RemoteSelectMover.MoveTarget { image = (RectTransform)lift.transform } }
        });
        Check("Serial", rc.OnClickSerialNumber, monitor.gameObject);
        Check("Temp", rc.OnClickTemperature, thermo);
        Check("Sound", rc.OnClickSoundCheck, sound);
        Check("Captcha", rc.OnClickCaptcha, captcha);
        // Exit gets a button but no option, so the select mover has nothing to lift for it.
        Btn("Exit", remote, rc.OnExitRemoteMenu);

        var desk = Go("Desk");
        Add<UI_RemoteSelectMover>(remote, "options", options, "openRemoteButton", Btn("Remote", desk, () => remote.SetActive(true)));
        var click = Add<AudioSource>(desk, "playOnAwake", false, "clip", Silence("click", 0.2f));
        // The ButtonClickSound listener is added before the decision handler. UnityEvent calls
        // listeners in the order they were added, so the click plays first.
        void Decide(string name, UnityAction onClick)
        {
            var b = Btn(name, desk);
            b.onClick.AddListener(Add<ButtonClickSound>(b.gameObject, "audioSource", click, "clickClip", click.clip).PlayClick);
            b.onClick.AddListener(onClick);
        }
        Decide("Pass", em.OnClickPass);
        Decide("Reject", em.OnClickReject);
        Decide("Discard", em.OnClickDiscard);
        var money = Label("Money", desk, "Gil");
        Add<MoneyUIColorOnBankruptcy>(money.gameObject, "tmpText", money);

        // The entrant's look by index, as on its photo, handed on by RobotSpriteRandom.
        var photo = Btn("Photo", desk);
        Add<EntrantVisual>(photo.gameObject, "headRenderer", Go("Head", photo.gameObject).AddComponent<SpriteRenderer>(),
            "bodyRenderer", Go("Body", photo.gameObject).AddComponent<SpriteRenderer>(), "headLibrary", heads, "bodyLibrary", bodies);
        photo.onClick.AddListener(Add<RobotSpriteRandom>(photo.gameObject).Randomize);

        var lamp = Btn("Lamp", desk);
        lamp.onClick.AddListener(Add<UI_ImageDarkFlash>(lamp.gameObject).PlayDarkFlash);
        var shutter = Img("Shutter", desk);
        Btn("Raise", desk, Add<UI_MoveUpOnly>(shutter).MoveUp);
        Btn("Lower", desk, Add<UI_MoveDownOnly>(shutter).MoveDown);

        var manual = Img("Manual", null);
        var open = Btn("Manual", desk);
        // One ImageToggleByButtons on the open button serves both ways: the open button shows the
        // manual and the Close button inside the manual hides it. The manual itself is a root of
        // its own.
        var toggle = Add<ImageToggleByButtons>(open.gameObject, "targetImage", manual);
        open.onClick.AddListener(toggle.ShowImage);
        Btn("Close", manual, toggle.HideImage);
        var list = Go("List", manual);
        Label("Rules", list, "Pass a clean machine. Reject a machine with a stain, a defect or a mismatch. Discard a human or a defect.");
        var scroll = Add<ScrollViewController>(list, "scrollRect", list.AddComponent<ScrollRect>());
        Btn("Up", manual, scroll.ScrollUp);
        Btn("Down", manual, scroll.ScrollDown);

        // The shop: slots filled from the catalogue by ShopManager, the purchase popup and the NPC.
        var shop = Go("Shop");
        // Item builds a ShopItemData at run time, with its sprite from Blank of the item name. Of
        // the six entries below, only the spray and the chip get a type other than
        // ShopItemType.None.
        ShopItemData Item(int id, ShopItemType type, string name, int price)
        {
            var d = ScriptableObject.CreateInstance<ShopItemData>();
            d.itemId = id; d.itemType = type; d.itemName = name; d.itemImage = Blank(name); d.price = price;
            return d;
        }
        var popup = Go("Popup", shop);
        var confirm = Add<PurchaseConfirmPopup>(popup, "icon", Img("Icon", popup), "nameText", Label("Name", popup),
            "priceText", Label("Price", popup), "messageText", Label("Message", popup), "yesButton", Btn("Yes", popup), "noButton", Btn("No", popup));
        var slots = new List<ShopSlot>();
        // Six slot buttons, Slot1 to Slot6. Each has a ShopSlot whose icon is the button's own
        // object and whose click calls OnClickSlot.
        for (int i = 1; i <= 6; i++)
        {
            var b = Btn("Slot" + i, shop);
            var s = Add<ShopSlot>(b.gameObject, "icon", b.gameObject, "nameText", Label("Name", b.gameObject), "priceText", Label("Price", b.gameObject));
            b.onClick.AddListener(s.OnClickSlot);
            slots.Add(s);
        }
        // Six catalogue entries fill six slots, with ids 1001 to 1006 and prices from 100 to 1500.
        Add<ShopManager>(shop, "slots", slots, "purchasePopup", confirm, "loadedItems", new[] {
            Item(1001, ShopItemType.Item_WashSpray, "Wash Spray", 300), Item(1002, ShopItemType.ScannerChip, "Check Chip", 400),
            Item(1003, ShopItemType.None, "Cat", 100), Item(1004, ShopItemType.None, "Tax-Free Ticket", 200),
            Item(1005, ShopItemType.None, "Predictor Dream", 300), Item(1006, ShopItemType.None, "Trophy", 1500) });
        var npc = Img("Npc", shop);
        var line = Label("Line", npc);
        line.gameObject.SetActive(false);
        Add<ShopNpcUi>(npc, "dialogueText", line);
        // The NPC image also gets a Button, whose click plays a line through AnimalishNpcVoice on
        // the same object.
        npc.AddComponent<Button>().onClick.AddListener(npc.AddComponent<AnimalishNpcVoice>().PlayLine);

        // The owned items, one slot each; a click uses the item.
        var bag = Go("Bag");
        // Four buttons, Item1 to Item4. The same buttons' objects are passed again as iconImages,
        // so each icon is its own button.
        var itemSlots = Enumerable.Range(1, 4).Select(i => Btn("Item" + i, bag)).ToList();
        Add<ItemSlotUI>(bag, "slotButtons", itemSlots, "iconImages", itemSlots.Select(b => b.gameObject));

        var tools = Go("Tools");
        // The scanner result panel starts inactive, and its text label is inside it.
        var result = Go("Result", tools, false);
        var spray = Btn("Spray", tools);
        var scanner = Btn("Scanner", tools);
        var tm = Add<ToolManager>(tools, "sprayButton", spray, "sprayCountText", Label("Count", tools), "scannerButton", scanner,
            "scannerResultText", Label("Text", result), "scannerResultPanel", result);
        spray.onClick.AddListener(tm.TryUseSpray);
        scanner.onClick.AddListener(tm.TryUseScanner);
    }
}
