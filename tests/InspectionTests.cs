/*
 * End-to-end tests drive the inspection game through the stub engine: each sets up a desk, clicks
 * scene paths, advances simulated time with Driver.Run, and then checks manager state, on-screen
 * text, the save file, the log and the active scene. Desk, Decide and NextStained wrap the setup
 * steps that recur. The static properties look up the singletons on every call, so they follow
 * whichever instance the latest scene load left. Run lengths end after each waiting step: 1.6 s
 * reaches the first waiting entrant, and 3.1 s covers a decision's exit plus the next walk-in.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

public class InspectionTests : GameTest
{
    static EntrantManager Em => EntrantManager.Instance;
    static IdentificationData Cur => Em.currentData;
    static int Money => EconomyManager.Instance.CurrentMoney;
    /// <summary>
    /// Gives the sprite name of the SpriteRenderer at a scene path; entrant and photo parts are
    /// compared against names built as head or body plus an index, such as head3.
    /// </summary>
    static string Sprite(string path) => Get<SpriteRenderer>(path).sprite.name;

    /// <summary>Title (persistent managers, a new game), then the desk on the given day with its first entrant waiting.</summary>
    static void Desk(int day = 0)
    {
        Driver.LoadScene("TitleScene");
        // The index is set between the two loads so that the inspection scene starts on it:
        // Desk(8) plays the day that ends by logging day 9 and saving index 9.
        GlobalDataManager.Instance.currentStageIndex = day;
        Driver.LoadScene("InspectionScene");
        Driver.Run(1.6f);
    }

    /// <summary>A decision, then the exit and the next entrant's walk to the desk.</summary>
    static void Decide(string button)
    {
        Click("Desk/" + button);
        Driver.Run(3.1f);
    }

    /// <summary>The next generated entrant carries a stain and is a machine.</summary>
    static void NextStained()
    {
        // stainProbability is set by name through the driver; with it at 1 and humanProb at 0, the
        // entrant after this reject is a stained machine, and the reject's own money result is
        // never checked.
        Driver.Set(LevelManager.Instance, "stainProbability", 1f);
        Em.humanProb = 0f;
        Decide("Reject");
        Assert.True(Cur.HasStain);
    }

    [Fact]
    public void TutorialFiveInOrderThenGeneratedEntrants()
    {
        PlayToDesk();
        // A target of 100 keeps the day from ending during the six decisions below.
        StageManager.Instance.currentTargetCount = 100;
        Assert.Equal(EntrantState.Waiting, Em.currentState);
        Assert.Equal("KB-2541-FL", Cur.Actual_ID);
        Assert.Equal("head0", Sprite("Entrant/Head"));
        Assert.Null(Find("Entrant/Body").GetComponentInChildren<Stain>());
        Assert.True(Logged("[AudioFlavor] ID=KB-2541-FL"));
        var ids = new List<string>();
        // Each Decide records the entrant who arrives next, so ids holds tutorial entrants two to
        // five, and the following decision brings the first generated entrant.
        foreach (var b in new[] { "Pass", "Reject", "Discard", "Discard" })
        {
            Decide(b);
            ids.Add(Cur.Actual_ID);
        }
        Assert.Equal(new[] { "KB-9999-XX", "VN-1938-QR", "SN-0000-ZZ", "CP-7788-RZ" }, ids);
        Assert.Equal(CaptchaResult.Unknown, Cur.Actual_Captcha);
        Assert.Equal("body3", Sprite("Entrant/Body"));

        // With every probability at 1, the generated entrant is a masked human with a
        // contradiction, a defect and a stain; this shows as a heartbeat, a failed captcha, a head
        // and body that differ from the document, and a temperature from 36 to 37.5.
        Em.humanProb = Em.contradictProb = Em.defectProb = 1f;
        Driver.Set(LevelManager.Instance, "stainProbability", 1f);
        Decide("Pass");
        // For generated entrants the presented Entrant_ID, not Actual_ID, is what the pattern and
        // the AudioFlavor log line carry.
        Assert.Matches(@"^SN-\d{2}11-ZZ$", Cur.Entrant_ID);
        Assert.True(Cur.IsHumanMask && Cur.IsDefective && Cur.HasStain);
        Assert.True(Cur.Actual_HeadIndex != Cur.Document_HeadIndex && Cur.Actual_BodyIndex != Cur.Document_BodyIndex);
        Assert.Equal(MachineSoundType.Heartbeat, Cur.Actual_Sound);
        Assert.Equal(CaptchaResult.Failed, Cur.Actual_Captcha);
        Assert.InRange(Cur.Temperature, 36f, 37.5f);
        Assert.Equal("head" + Cur.Actual_HeadIndex, Sprite("Entrant/Head"));
        Assert.NotNull(Find("Entrant/Body").GetComponentInChildren<Stain>());
        Assert.True(Logged("[AudioFlavor] ID=" + Cur.Entrant_ID));

        // With every probability at 0, the entrant is a plain machine: normal sound, no Stain
        // under the body, and a temperature anywhere from 35 to 38.
        Em.humanProb = Em.contradictProb = Em.defectProb = 0f;
        Driver.Set(LevelManager.Instance, "stainProbability", 0f);
        Decide("Discard");
        Assert.Matches(@"^(KB|ZT|RX|VN)-\d{2}11-FL$", Cur.Entrant_ID);
        Assert.False(Cur.IsHumanMask || Cur.HasVisualContradiction || Cur.IsDefective || Cur.HasStain);
        Assert.Null(Find("Entrant/Body").GetComponentInChildren<Stain>());
        Assert.Equal(MachineSoundType.Normal, Cur.Actual_Sound);
        Assert.InRange(Cur.Temperature, 35f, 38f);
    }

    [Fact]
    public void RemoteChecksTheEntrantAndMovesTheScreens()
    {
        Desk();
        // The chosen screen slides up to y 300 and the remote down to -300; picking the next check
        // drops the previous screen back to 0, as the monitor does at the Temp step.
        Click("Remote/Serial");
        Assert.Equal("SERIAL ID:\nKB-2541-FL", Text("Screen/Monitor"));
        Assert.True(Get<AudioSource>("Sound").isPlaying);
        Assert.Equal(300f, Get<RectTransform>("Screen/Monitor").anchoredPosition.y);
        Assert.Equal(-300f, Get<RectTransform>("Remote").anchoredPosition.y);

        Click("Remote/Temp");
        // The first tutorial entrant reads 32.5C, which is below 36, so the yellow band lights.
        Assert.Equal("TEMP: 32.5C", Text("Screen/Monitor"));
        Assert.True(Active("Screen/Thermo/Text"));
        Assert.Equal("32.5C", Text("Screen/Thermo/Text"));
        Assert.True(Active("Screen/Thermo/Yellow"));
        Assert.Equal(0f, Get<RectTransform>("Screen/Monitor").anchoredPosition.y);
        Assert.Equal(300f, Get<RectTransform>("Screen/Thermo").anchoredPosition.y);

        Click("Remote/Sound");
        Assert.Equal("SOUND:\n<color=cyan>STABLE</color>", Text("Screen/Monitor"));
        Assert.True(Active("Screen/Sound/Normal"));
        // Switching to Sound turns off the thermometer band, so only the current check's indicator
        // stays lit.
        Assert.False(Active("Screen/Thermo/Yellow"));

        Click("Remote/Captcha");
        Assert.Equal("ANALYZING...", Text("Screen/Monitor"));
        Assert.True(Active("Screen/Captcha/T1"));
        // After 5.05 s this entrant's analysis has finished; one more second shows READY and hides
        // the remote, and Desk/Remote brings it back with every screen at y 0.
        Driver.Run(5.05f);
        Assert.Equal("CAPTCHA:\n<color=cyan>VERIFIED</color>", Text("Screen/Monitor"));
        Assert.True(Active("Screen/Captcha/Pass"));
        Driver.Run(1f);
        Assert.Equal("READY...", Text("Screen/Monitor"));
        Assert.False(Active("Remote"));

        Click("Desk/Remote");
        Assert.True(Active("Remote"));
        Assert.Equal(0f, Get<RectTransform>("Remote").anchoredPosition.y);
        Assert.Equal(0f, Get<RectTransform>("Screen/Captcha").anchoredPosition.y);
        Click("Remote/Exit");
        Assert.False(Active("Remote"));
    }

    [Fact]
    public void DecisionsPayFineWaiveAndSave()
    {
        Desk();
        Decide("Pass");
        // A correct pass on the first tutorial entrant adds 100 to the starting 1000, and the save
        // file already holds 1100.
        Assert.Equal(1100, Money);
        Assert.Equal(1100, GameSaveSystem.Load().currentMoney);
        // The second pass is a wrong call: the tax-free flag waives its 50 fine and is used up, so
        // money stays at 1100; the third pass is fined, 1100 - 50 = 1050.
        EconomyManager.Instance.isTaxFreeToday = true;
        Decide("Pass");
        Assert.Equal(1100, Money);
        Assert.False(EconomyManager.Instance.isTaxFreeToday);
        Assert.True(Logged("면제권 사용 중"));
        Decide("Pass");
        Assert.Equal(1050, Money);
        Assert.Equal(1050, GameSaveSystem.Load().currentMoney);

        // The fourth entrant is a masked human; passing it opens the warning at full alpha and
        // clears the entrant state instead of scoring, so money stays at 1050.
        Assert.True(Cur.IsHumanMask);
        Click("Desk/Pass");
        Assert.Equal(1f, Get<CanvasGroup>("Warning").alpha);
        Assert.Equal(EntrantState.None, Em.currentState);
        Assert.Equal(1050, Money);
    }

    [Fact]
    public void DayEndSavesTheDayAndTheLastDayLoadsDayClear()
    {
        // On day index 8, five decisions end the day: index 9 is saved and the entrant still
        // exits.
        Desk(8);
        for (int i = 0; i < 5; i++) Decide("Reject");
        Assert.True(StageManager.Instance.isDayEnded);
        Assert.Equal(9, GameSaveSystem.Load().currentStageIndex);
        Assert.True(Logged("[일차 종료] 9일차 완료"));
        Assert.Equal(EntrantState.Exiting, Em.currentState);

        // The reload plays index 9, the last day, where the fifth decision requests
        // Ending_DayClear and saves index 10.
        Driver.LoadScene("InspectionScene");
        Driver.Run(1.6f);
        for (int i = 0; i < 4; i++) Decide("Reject");
        Assert.Equal("InspectionScene", Driver.CurrentScene);
        Click("Desk/Reject");
        // The scene change is requested during the click and carried out at the end of the frame,
        // so one Frame must run before CurrentScene changes.
        Driver.Frame();
        Assert.Equal("Ending_DayClear", Driver.CurrentScene);
        Assert.Equal(10, GameSaveSystem.Load().currentStageIndex);
    }

    [Fact]
    public void ShopSlotsPopupBuyAndNpc()
    {
        Desk();
        Assert.Equal("Wash Spray", Text("Shop/Slot1/Name"));
        Assert.Equal("1500 Gil", Text("Shop/Slot6/Price"));
        Assert.False(Active("Shop/Popup"));
        Click("Shop/Slot2");
        Assert.True(Active("Shop/Popup"));
        Assert.Equal("Check Chip", Text("Shop/Popup/Name"));
        Assert.Equal("400 Gil", Text("Shop/Popup/Price"));
        // From 1000, buying the Check Chip at 400 leaves 600 and adds item id 1002, which counts
        // as one ScannerChip in GlobalDataManager's inventory.
        Click("Shop/Popup/Yes");
        Assert.False(Active("Shop/Popup"));
        Assert.Equal(600, Money);
        Assert.Equal(600, GameSaveSystem.Load().currentMoney);
        Assert.Equal(new[] { 1002 }, ItemManager.Instance.inventoryList);
        Assert.Equal(1, GlobalDataManager.Instance.inventory[ShopItemType.ScannerChip]);

        // Slot6 costs 1500, more than the 600 left, so the popup shows the shortage and disables
        // Yes, and clicking Yes anyway changes nothing.
        Click("Shop/Slot6");
        Assert.Contains("잔액이 부족합니다", Text("Shop/Popup/Message"));
        Assert.False(Get<Button>("Shop/Popup/Yes").interactable);
        Click("Shop/Popup/Yes");
        Assert.Equal(600, Money);
        Click("Shop/Popup/No");
        Assert.False(Active("Shop/Popup"));

        // The shown line only has to be one of the NPC's own dialogues.
        Click("Shop/Npc");
        Assert.True(Active("Shop/Npc/Line"));
        Assert.Contains(Text("Shop/Npc/Line"), Get<ShopNpcUi>("Shop/Npc").dialogues);
    }

    [Fact]
    public void ItemSlotsShowOwnedItemsAndUseThem()
    {
        Desk();
        // Bag slots fill in inventory order: Wash Spray takes Item1, the Tax-Free Ticket takes
        // Item2, and Item3 stays hidden.
        Assert.False(Active("Bag/Item1"));
        Click("Shop/Slot1");
        Click("Shop/Popup/Yes");
        Click("Shop/Slot4");
        Click("Shop/Popup/Yes");
        Assert.True(Active("Bag/Item2"));
        Assert.False(Active("Bag/Item3"));
        Assert.Equal("Tax-Free Ticket", Get<Image>("Bag/Item2").sprite.name);
        // Using the ticket sets the tax-free flag, removes the ticket from the list and hides its
        // slot, leaving the spray (1001) in Item1.
        Click("Bag/Item2");
        Assert.True(EconomyManager.Instance.isTaxFreeToday);
        Assert.Equal(new[] { 1001 }, ItemManager.Instance.inventoryList);
        Assert.False(Active("Bag/Item2"));
        Assert.Equal("Wash Spray", Get<Image>("Bag/Item1").sprite.name);
    }

    [Fact]
    public void SprayCleansForABonusAndScannerTellsMachine()
    {
        // Day index 1 gives generated entrants, which NextStained relies on.
        Desk(1);
        NextStained();
        int before = Money;
        Click("Tools/Spray");    // no spray bought: the stain stays, unpaid
        Assert.Equal(before, Money);
        Assert.True(Cur.HasStain);
        Click("Shop/Slot1");
        Click("Shop/Popup/Yes");
        before = Money;
        // Spraying a stained entrant pays a bonus of 500, uses up the only spray and removes the
        // Stain component.
        Click("Tools/Spray");
        Assert.Equal(before + 500, Money);
        Assert.Equal(0, GlobalDataManager.Instance.inventory[ShopItemType.Item_WashSpray]);
        Assert.False(Cur.HasStain);
        Assert.Null(Find("Entrant/Body").GetComponentInChildren<Stain>());

        Click("Shop/Slot2");
        Click("Shop/Popup/Yes");
        // The scanner shows Thinking... first, then its verdict with a sound after slightly more
        // than a second.
        Click("Tools/Scanner");
        Assert.True(Active("Tools/Result"));
        Assert.Equal("Thinking...", Text("Tools/Result/Text"));
        Driver.Run(1.05f);
        Assert.Equal("기계입니다", Text("Tools/Result/Text"));
        Assert.True(Get<AudioSource>("Sound").isPlaying);
    }

    [Fact]
    public void BankruptcyWarnsTurnsMoneyRedAndLoadsTheEnding()
    {
        Desk();
        // Both balances are set so that the two managers agree at 30; rejecting the first entrant
        // is wrong, and 30 - 50 ends at 0 rather than -20.
        EconomyManager.Instance.currentMoney = 30;
        GlobalDataManager.Instance.currentMoney = 30;
        Click("Desk/Reject");
        Assert.Equal(0, Money);
        Assert.Equal(0, GameSaveSystem.Load().currentMoney);
        // The money text turns red at once, but the ending loads only after a short delay, here
        // within 0.35 s.
        Assert.Equal(Color.red, Get<TMPro.TMP_Text>("Desk/Money").color);
        Assert.Equal("InspectionScene", Driver.CurrentScene);
        Driver.Run(0.35f);
        Assert.Equal("Ending_Bankruptcy", Driver.CurrentScene);

        // A new game in the same run: money, bag and endings start afresh.
        ItemManager.Instance.AddItem(1001);
        Driver.LoadScene("Title");
        Click("Title/First/NewGame");
        Assert.Empty(ItemManager.Instance.inventoryList);
        Driver.LoadScene("InspectionScene");
        Driver.Run(1.6f);
        // A balance of 1100 after one correct pass shows that the new game reset money to 1000;
        // SubtractMoney(2000) alone then bankrupts the player without any decision.
        Click("Desk/Pass");
        Assert.Equal(1100, Money);
        Assert.Equal(1100, GameSaveSystem.Load().currentMoney);
        EconomyManager.Instance.SubtractMoney(2000);
        Driver.Run(0.35f);
        Assert.Equal("Ending_Bankruptcy", Driver.CurrentScene);
    }

    [Fact]
    public void HumanPassedWarnsWithSirenAndTypedMessageThenEnding()
    {
        Desk();
        // Passing the first entrant after marking it human starts the warning: raycasts are
        // blocked and a siren loops.
        Cur.IsHumanMask = true;
        Click("Desk/Pass");
        Assert.True(Get<CanvasGroup>("Warning").blocksRaycasts);
        var siren = Get<AudioSource>("Warning");
        Assert.True(siren.isPlaying && siren.loop);
        Assert.Equal("siren", siren.clip.name);
        // The message is typed out over time: at 0.5 s only 1 to 20 characters show, by 3 s it
        // ends with its closing line, and Ending_Human loads between 3 and 6 s.
        Driver.Run(0.5f);
        Assert.InRange(Text("Warning/Text").Length, 1, 20);
        Driver.Run(2.5f);
        Assert.EndsWith("검문소를 임시 폐쇄합니다.]", Text("Warning/Text"));
        Assert.Equal("InspectionScene", Driver.CurrentScene);
        Driver.Run(3f);
        Assert.Equal("Ending_Human", Driver.CurrentScene);
    }

    [Fact]
    public void NpcVoiceLineIsSynthesised()
    {
        Desk();
        Click("Shop/Npc");
        // The NPC's AudioSource plays a clip made in code; it is 1.35 s long, to two places, and
        // not all silence.
        var src = Get<AudioSource>("Shop/Npc");
        Assert.True(src.isPlaying);
        Assert.Equal("NpcBeepLine", src.clip.name);
        Assert.Equal(1.35f, src.clip.length, 2);
        var data = new float[src.clip.samples];
        src.clip.GetData(data, 0);
        Assert.Contains(data, x => x != 0f);
    }

    [Fact]
    public void HoldEffectsShownOnlyWhileHeld()
    {
        Desk();
        Assert.False(Active("Screen/Sound/FxA"));
        // The effects follow the press: they show on PointerDown and go on PointerUp, and
        // PointerExit ends a captcha hold the same way.
        Driver.PointerDown(Find("Screen/Sound"));
        Assert.True(Active("Screen/Sound/FxA") && Active("Screen/Sound/FxB"));
        Driver.PointerUp(Find("Screen/Sound"));
        Assert.False(Active("Screen/Sound/FxA") || Active("Screen/Sound/FxB"));

        string[] results = { "Screen/Captcha/R1", "Screen/Captcha/R2", "Screen/Captcha/R3" };
        Assert.DoesNotContain(results, Active);
        Driver.PointerDown(Find("Screen/Captcha"));
        Assert.True(Active("Screen/Captcha/Fx"));
        // While the captcha screen is held, exactly one of the three results shows.
        Assert.Single(results, Active);
        Driver.PointerExit(Find("Screen/Captcha"));
        Assert.False(Active("Screen/Captcha/Fx"));
        Assert.DoesNotContain(results, Active);

        // After the remote exits, presses on both screens show nothing, so the hold effects work
        // only while the remote is open.
        Click("Remote/Exit");
        Driver.PointerDown(Find("Screen/Sound"));
        Driver.PointerDown(Find("Screen/Captcha"));
        Assert.False(Active("Screen/Sound/FxA") || Active("Screen/Captcha/Fx"));
    }

    [Fact]
    public void ManualToggleScrollFlashAndMoves()
    {
        Desk();
        Assert.False(Active("Manual"));
        Click("Desk/Manual");
        Assert.True(Active("Manual"));
        var scroll = Get<ScrollRect>("Manual/List");
        // Each Down moves the list by 0.1 (1 to 0.9); the second Up stops at the top, 1, rather
        // than going to 1.1.
        Click("Manual/Down");
        Assert.Equal(0.9f, scroll.verticalNormalizedPosition, 3);
        Click("Manual/Up");
        Click("Manual/Up");
        Assert.Equal(1f, scroll.verticalNormalizedPosition);
        Click("Manual/Close");
        Assert.False(Active("Manual"));

        Click("Desk/Lamp");
        // The lamp is grey (0.5) at 1.9 s and white again by 2.05 s.
        Driver.Run(1.9f);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), Get<Image>("Desk/Lamp").color);
        Driver.Run(0.15f);
        Assert.Equal(Color.white, Get<Image>("Desk/Lamp").color);

        var shutter = Get<RectTransform>("Desk/Shutter");
        // Two Raises still leave the shutter at 200, and one Lower takes it straight to -200, so
        // each button sets a fixed height rather than stepping.
        Click("Desk/Raise");
        Click("Desk/Raise");
        Assert.Equal(200f, shutter.anchoredPosition.y);
        Click("Desk/Lower");
        Assert.Equal(-200f, shutter.anchoredPosition.y);
    }

    [Fact]
    public void EntrantLookByIndex()
    {
        Desk();
        // The photo takes the actual indices when clicked: 3 and 2 give head3 and body2, and after
        // that a head index of 4 still shows head3 while body 1 updates.
        Cur.Actual_HeadIndex = 3;
        Cur.Actual_BodyIndex = 2;
        Click("Desk/Photo");
        Assert.Equal("head3", Sprite("Desk/Photo/Head"));
        Assert.Equal("body2", Sprite("Desk/Photo/Body"));
        Cur.Actual_HeadIndex = 4;
        Cur.Actual_BodyIndex = 1;
        Click("Desk/Photo");
        Assert.Equal("head3", Sprite("Desk/Photo/Head"));
        Assert.Equal("body1", Sprite("Desk/Photo/Body"));

        Desk(1);    // a generated entrant
        // The photo sprites are cleared first, so the equality below shows the photo was filled
        // from the generated entrant's own sprites.
        Get<SpriteRenderer>("Desk/Photo/Head").sprite = Get<SpriteRenderer>("Desk/Photo/Body").sprite = null;
        Click("Desk/Photo");
        Assert.Equal(Sprite("Entrant/Head"), Sprite("Desk/Photo/Head"));
        Assert.Equal(Sprite("Entrant/Body"), Sprite("Desk/Photo/Body"));
    }

    [Fact]
    public void Judgement_EachBranchOfPassRejectDiscard()
    {
        Desk();
        // A target of 100 keeps the eleven cases from ending the day.
        StageManager.Instance.currentTargetCount = 100;
        var cases = new (string button, IdentificationData data, int change)[]
        {
            ("Pass", new IdentificationData(), 100),
            ("Pass", new IdentificationData { IsDefective = true }, -50),
            ("Pass", new IdentificationData { Actual_HeadIndex = 1 }, -50),
            ("Reject", new IdentificationData { HasContradiction = true }, 100),
            ("Reject", new IdentificationData { HasStain = true }, 100),
            ("Reject", new IdentificationData(), -50),
            ("Reject", new IdentificationData { Actual_Sound = MachineSoundType.Heartbeat, HasStain = true }, -50),
            ("Discard", new IdentificationData { IsHumanMask = true }, 100),
            ("Discard", new IdentificationData { IsDefective = true }, 100),
            ("Discard", new IdentificationData { HasStain = true }, -50),
            ("Discard", new IdentificationData { Actual_HeadIndex = 1 }, -50),
        };
        for (int i = 0; i < cases.Length; i++)
        {
            // A right call pays 100 and a wrong one costs 50. Clean data should pass, a
            // contradiction or a stain should be rejected, and a masked human or a defect should
            // be discarded. A head index of 1, against the data's default, is wrong for Pass and
            // Discard, and a heartbeat outweighs the stain, so that Reject is fined.
            var (button, data, change) = cases[i];
            Assert.Equal(EntrantState.Waiting, Em.currentState);
            Em.currentData = data;
            int before = Money;
            Click("Desk/" + button);
            // The second click must change nothing: once decided, the entrant no longer waits, so
            // money moves only once per case.
            Click("Desk/" + button);
            Assert.True(before + change == Money, "case " + i);
            Driver.Run(3.1f);
        }
        // Each of the 11 decisions counts exactly once.
        Assert.Equal(cases.Length, StageManager.Instance.processedCount);

        // A heartbeat alone makes the entrant human: passing it pays nothing, counts one approved
        // human, leaves processedCount at 11 and raises the game-over warning.
        Em.currentData = new IdentificationData { Actual_Sound = MachineSoundType.Heartbeat };
        int money = Money;
        Click("Desk/Pass");
        Assert.Equal(money, Money);
        Assert.Equal(1, Em.ApprovedHumanCount);
        Assert.Equal(cases.Length, StageManager.Instance.processedCount);
        Assert.Equal(1f, Get<CanvasGroup>("Warning").alpha);
        Assert.True(Logged("[GAME OVER]"));
    }

    [Fact]
    public void Items_EachEffectAndItsRefusals()
    {
        Desk(1);
        var im = ItemManager.Instance;
        // Use leaves only the given id in the bag, uses slot 0, and reports whether the item was
        // consumed.
        bool Use(int id)
        {
            im.inventoryList = new List<int> { id };
            im.UseItem(id, 0);
            return im.inventoryList.Count == 0;
        }
        // The spray is kept when there is no stain; the scanner chip is consumed on a machine and
        // on a heartbeat, each with its own log line.
        Cur.HasStain = false;
        Assert.False(Use(1001));
        Cur.IsHumanMask = false;
        Cur.Actual_Sound = MachineSoundType.Normal;
        Assert.True(Use(1002));
        Assert.True(Logged("[안전] 기계 장치 확인."));
        Cur.Actual_Sound = MachineSoundType.Heartbeat;
        Assert.True(Use(1002));
        Assert.True(Logged("생체 반응 감지"));
        Assert.False(Use(1003));
        Assert.True(Logged("굉장히 귀여운 고양이입니다"));
        Assert.True(Use(1004));
        Assert.True(EconomyManager.Instance.isTaxFreeToday);
        // Item 1003 only logs and is kept, 1004 and 1005 are consumed with their effects (the
        // forecast names one human for this day), and 1006 and the unknown 9999 are kept.
        Assert.True(Use(1005));
        Assert.True(Logged("예지몽: 오늘 당신을 찾아올 인간은 총 1명입니다."));
        Assert.False(Use(1006));
        Assert.False(Use(9999));

        NextStained();
        Assert.True(Use(1001));
        Assert.False(Cur.HasStain);
        // One frame passes before the Stain component is looked for again.
        Driver.Frame();
        Assert.Null(Find("Entrant/Body").GetComponentInChildren<Stain>());
    }

    [Fact]
    public void Tools_RefusalsAndScannerOnAHuman()
    {
        Desk();
        // Without a chip, the scanner shows no result even after its delay.
        Click("Tools/Scanner");
        Driver.Run(1.05f);
        Assert.False(Active("Tools/Result"));

        Click("Shop/Slot2");
        Click("Shop/Popup/Yes");
        Cur.IsHumanMask = true;
        Click("Tools/Scanner");
        Driver.Run(1.05f);
        Assert.Equal("인간입니다", Text("Tools/Result/Text"));

        int money = Money;
        // No spray has been bought, so spraying changes nothing; after a correct reject of a
        // stained entrant (+100) the entrant has left, so spraying is refused with a log and money
        // keeps the 100.
        Click("Tools/Spray");
        Assert.Equal(money, Money);
        Cur.IsHumanMask = false;
        Cur.HasStain = true;
        Click("Desk/Reject");
        Click("Tools/Spray");
        Assert.True(Logged("심사 대기 중일 때만 스프레이를 사용할 수 있습니다"));
        Assert.Equal(money + 100, Money);
    }

    [Fact]
    public void Shop_BalanceRecheckedWhenConfirming()
    {
        Desk();
        Click("Shop/Slot1");
        Assert.True(Get<Button>("Shop/Popup/Yes").interactable);
        // Yes was enabled at 1000; lowering money to 250 afterwards shows the balance is checked
        // again on confirm, so nothing is bought or counted.
        EconomyManager.Instance.currentMoney = 250;
        Click("Shop/Popup/Yes");
        Assert.True(Logged("[구매 실패] 잔액 부족"));
        Assert.Equal(250, Money);
        Assert.Empty(ItemManager.Instance.inventoryList);
        Assert.Equal(0, GlobalDataManager.Instance.inventory[ShopItemType.Item_WashSpray]);
    }

    [Fact]
    public void Remote_TemperatureBandsSoundsAndCaptchaResults()
    {
        Desk();
        // Band edges: below 36 is yellow, from 36 to below 40 is orange, and 40 or above is red,
        // with exactly one band lit each time.
        foreach (var (t, band) in new[] { (35.9f, "Yellow"), (36f, "Orange"), (39.9f, "Orange"), (40f, "Red") })
        {
            Cur.Temperature = t;
            Click("Remote/Temp");
            Assert.Equal(new[] { band }, new[] { "Yellow", "Orange", "Red" }.Where(b => Active("Screen/Thermo/" + b)));
        }
        Cur.Actual_Sound = MachineSoundType.Heartbeat;
        Click("Remote/Sound");
        Assert.Equal("SOUND:\n<color=red>BIO-RESPONSE!!</color>", Text("Screen/Monitor"));
        Assert.True(Active("Screen/Sound/Heart"));
        // Switching to the sound check turns off the red band left by the 40 case.
        Assert.False(Active("Screen/Thermo/Red"));

        // With CaptchaTime at 1, an analysis cut off by Exit at 0.5 s and started again shows
        // DENIED for an Unknown result 1.05 s after the restart.
        Cur.CaptchaTime = 1f;
        Cur.Actual_Captcha = CaptchaResult.Unknown;
        Click("Remote/Captcha");
        Driver.Run(0.5f);
        Click("Remote/Exit");
        Click("Desk/Remote");
        Click("Remote/Captcha");
        Driver.Run(1.05f);
        Assert.Equal("CAPTCHA:\n<color=red>DENIED</color>", Text("Screen/Monitor"));
        Assert.True(Active("Screen/Captcha/Failed"));
    }
}
