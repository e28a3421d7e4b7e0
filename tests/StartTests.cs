using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Start, time, scene change, the start scene's screens, native callbacks, data tables and save
/// rules (J1-J8, J22-J24), and the rules they rest on.
/// </summary>
public class StartTests : GameTest
{
    /// <summary>Types a code into the open redeem panel (focus, text, leave) and presses ok.</summary>
    private static void Redeem(string code)
    {
        InputField input = Get<InputField>("UIStart/UIRedeemCode/input");
        input.isFocused = true;
        // Each change of focus is followed by a one-thirtieth-second wait so a frame passes before
        // the next step, as with a real edit, and only then is ok pressed.
        Wait(1f / 30);
        input.text = code;
        input.isFocused = false;
        Wait(1f / 30);
        Get<UIRedeemCode>("UIStart/UIRedeemCode").OnClickOk();
    }

    /// <summary>
    /// Counts OnUnspawn calls so J03 can check that leaving a scene unspawns pooled objects exactly
    /// once.
    /// </summary>
    private class Pooled : ReusbleObject
    {
        public int unspawned;

        public override void OnSpawn()
        {
        }

        public override void OnUnspawn()
        {
            unspawned++;
        }
    }

    /// <summary>A view that notes the events it attends to.</summary>
    private class Spy : View
    {
        /// <summary>
        /// Backs Name, so the view registers under whatever name Listen gives it.
        /// </summary>
        public string id;
        public readonly List<string> Heard = new List<string>();

        public override string Name
        {
            get { return id; }
        }

        public override void HandleEvent(string eventName, object data)
        {
            // Concatenating null data adds nothing, so an event sent without data is stored as its
            // name followed by a single space, as in "S_PayError " in J22.
            Heard.Add(eventName + " " + data);
        }
    }

    private static Spy Listen(string name, params string[] events)
    {
        // The id and the attention list are filled in before RegisterView, so the view has its
        // name and events at the moment it is registered.
        Spy spy = new GameObject(name).AddComponent<Spy>();
        spy.id = name;
        spy.AttentionEvents.AddRange(events);
        MVC.RegisterView(spy);
        return spy;
    }

    private class Counted : Controller
    {
        /// <summary>
        /// Static and shared with Recounted, so it keeps runs from earlier tests until a test
        /// clears it, as the MVC test does before registering.
        /// </summary>
        public static readonly List<Controller> Runs = new List<Controller>();

        public override void Execute(object data)
        {
            Runs.Add(this);
        }
    }

    /// <summary>
    /// A separate type, so the MVC test can tell which of two registrations for one event ran.
    /// </summary>
    private class Recounted : Counted
    {
    }

    [Fact]
    public void J01_Start_FirstRunPlaysLevel0WithGuideLaterRunsOpenStartSceneWithSavedVolumes()
    {
        // A first run lands straight in scene 3 on level 0. It sets car 0's unlock value to 3,
        // shows the guide and spawns car 0, and turns the saved first-run flag to "false".
        Boot(firstRun: true);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, MVC.GetModel<GameModel>().PlayLevelIndex);
        Assert.Equal(3, Saver.GetCarUnlock(0));
        Assert.True(Shown("Canvas/guide"));
        Assert.True(Shown("Canvas/StartPoint/Car0(Clone)"));
        Assert.Equal("false", Saver.GetIsFirstRun());

        // A later boot with music saved as off opens scene 1 with music muted, while effects stay
        // at full volume.
        Boot(prefs: () => Saver.SetMusicSwitch("false"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Shown("UIStart"));
        Assert.Equal(0f, Game.Instance.Sound.MusicVolume);
        Assert.Equal(1f, Game.Instance.Sound.EffectVolume);
    }

    [Fact]
    public void J02_Timer_PastTheDayBoundaryResetsSignInCountsADayAndMovesTheBoundaryPastNow()
    {
        // The day boundary is 3 days and 100 s in the past. It advances in whole days until it is
        // past now: boundary + 4 × 86400 = now − 100 + 86400.
        long boundary = Saver.GetNowTime() - 3 * 86400 - 100;
        Boot(prefs: () =>
        {
            Saver.SetUpdateTime(boundary.ToString());
            Saver.SetSignIn(4);
            Saver.SetGameDays(2);
        });
        long now = Saver.GetNowTime();
        Assert.InRange(Game.Instance.Timer.GameTime, now - 5, now + 5);
        Assert.Equal(0, Saver.GetSignIn());
        Assert.Equal("true", Saver.GetSignIsTime());
        // The day count grows by one, from 2 to 3, even though three boundaries were missed.
        Assert.Equal(3, Saver.GetGameDays());
        Assert.Equal(boundary + 4 * 86400, long.Parse(Saver.GetUpdateTime()));
    }

    [Fact]
    public void Timer_SevenClaimsResetWithinADayBoundaryAheadKeepsAllGiftCountdownAndReplyWithoutTime()
    {
        long now = Saver.GetNowTime();
        // Boundary passed less than a day ago: only a full week of claims resets.
        Boot(prefs: () =>
        {
            // The boundary passed 100 s ago, so it moves one day ahead, to now − 100 + 86400.
            // Seven claims reset to 0, while three claims stay at 3 and only re-enable claiming.
            Saver.SetUpdateTime((now - 100).ToString());
            Saver.SetSignIn(7);
        });
        Assert.Equal(0, Saver.GetSignIn());
        Assert.Equal(now - 100 + 86400, long.Parse(Saver.GetUpdateTime()));
        Boot(prefs: () =>
        {
            Saver.SetUpdateTime((now - 100).ToString());
            Saver.SetSignIn(3);
        });
        Assert.Equal(3, Saver.GetSignIn());
        Assert.Equal("true", Saver.GetSignIsTime());

        // Boundary still ahead: nothing changes.
        Boot(prefs: () =>
        {
            Saver.SetUpdateTime((now + 1000).ToString());
            Saver.SetSignIn(7);
            Saver.SetGameDays(2);
        });
        Assert.Equal(7, Saver.GetSignIn());
        Assert.Equal("false", Saver.GetSignIsTime());
        Assert.Equal(2, Saver.GetGameDays());
        Assert.Equal(now + 1000, long.Parse(Saver.GetUpdateTime()));

        // First run: the default boundary moves in whole days to just past now; the gift waits 24 h.
        Boot(firstRun: true);
        long moved = long.Parse(Saver.GetUpdateTime());
        // The moved boundary stays a whole number of days from Consts.initialTime and lands at
        // most one day past now.
        Assert.Equal(0, (moved - Consts.initialTime) % 86400);
        Assert.InRange(moved - now, 1, 86400);
        Assert.InRange(long.Parse(PlayerPrefs.GetString("giftCountDown")) - now, 86400 - 5, 86400 + 5);
        Assert.Equal(0, PlayerPrefs.GetInt("GetGift3"));
        // A gift countdown already in the past sets GetGift3 to 3 on boot.
        Boot(prefs: () => PlayerPrefs.SetString("giftCountDown", (now - 1).ToString()));
        Assert.Equal(3, PlayerPrefs.GetInt("GetGift3"));

        // A reply without the time.
        string reply = Path.GetTempFileName();
        try
        {
            Timer timer = Game.Instance.Timer;
            timer.timeUrl = new Uri(reply).AbsoluteUri;
            foreach (string text in new[] { "<html>busy</html>", "0=17", "0=abcdefghijklm" })
            {
                File.WriteAllText(reply, text);
                Assert.Throws<FormatException>(() => timer.GetRegisterNetworkTime());
            }
        }
        finally
        {
            File.Delete(reply);
        }
    }

    [Fact]
    public void J03_SceneChange_ExitUnspawnsPooledObjectsAndEnterRegistersTheNewScenesViews()
    {
        Boot();
        // The object is created in the start scene. The unspawn count and the deactivation are
        // checked right after LoadScene, before any wait, so both happen as the old scene is left.
        Pooled pooled = new GameObject("Pooled").AddComponent<Pooled>();
        UISign startSign = MVC.GetView<UISign>();
        Game.Instance.LoadScene(2);
        Assert.Equal(1, pooled.unspawned);
        Assert.False(pooled.gameObject.activeSelf);
        Wait(0.1f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // After the load, the registered MenuTools and UISign views are the instances found in
        // scene 2, and the start scene's UISign is no longer the one registered.
        Assert.Same(Get<MenuTools>("MenuTools"), MVC.GetView<MenuTools>());
        Assert.Same(Get<UISign>("MenuTools/Sign"), MVC.GetView<UISign>());
        Assert.NotSame(startSign, MVC.GetView<UISign>());
    }

    [Fact]
    public void J04_Loading_LogoFadesAfter3sEventsToggleBackgroundAndAndroidBackTipsThenExits()
    {
        Boot();
        // The logo is fully opaque at 2.5 s, part-way faded at 3.5 s and hidden by 4.2 s.
        Wait(2.5f);
        Assert.True(Shown("UILoading/rrgLogo"));
        Assert.Equal(1f, Get<Image>("UILoading/rrgLogo").color.a);
        Wait(1f);
        Assert.InRange(Get<Image>("UILoading/rrgLogo").color.a, 0.01f, 0.99f);
        Wait(0.7f);
        Assert.False(Shown("UILoading/rrgLogo"));
        Assert.False(Shown("UILoading/loadingBg1"));
        // E_OpenLoadingAdd shows the second loading background and E_OpenLoading hides it again.
        MVC.SendEvent(Consts.E_OpenLoadingAdd);
        Assert.True(Shown("UILoading/loadingBg1"));
        MVC.SendEvent(Consts.E_OpenLoading);
        Assert.False(Shown("UILoading/loadingBg1"));

        // The back-key tips and the exit call are driven with the platform set to Android.
        Application.platform = RuntimePlatform.Android;
        Input.Press(KeyCode.Escape);
        Wait(0.1f);
        Assert.True(Shown("UILoading/tips"));
        // The tip hides itself about 3 s after it appears. A second Escape while it shows calls
        // the native DoExit and hides it.
        Wait(3f);
        Assert.False(Shown("UILoading/tips"));
        string log = Log(() =>
        {
            Input.Press(KeyCode.Escape);
            Wait(0.1f);
            Assert.True(Shown("UILoading/tips"));
            Input.Press(KeyCode.Escape);
            Wait(0.1f);
        });
        Assert.Contains("native com.unity3d.player.UnityPlayer.currentActivity.DoExit()", log);
        Assert.False(Shown("UILoading/tips"));
    }

    [Fact]
    public void J05_StartScreen_ButtonsOpenTheirPanelsAndStartLoadsTheMenu()
    {
        Boot();
        UIStart start = Get<UIStart>("UIStart");
        start.OnClickSettings();
        start.OnClickSign();
        start.OnClickRedeemCode();
        start.OnClickAboutUs();
        // All four panels are shown together afterwards, so opening one does not close the others.
        foreach (string panel in new[] { "SettingsMenu", "Sign", "UIRedeemCode", "UIAboutUs" })
            Assert.True(Shown("UIStart/" + panel), panel);
        start.OnClickStart();
        Wait(0.1f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Shown("MenuTools"));
    }

    [Fact]
    public void J06_SettingsAndPause_SwitchesSaveAndSetVolumesPauseStopsTimeResumeRestartHome()
    {
        Boot();
        Pause settings = Get<Pause>("UIStart/SettingsMenu");
        settings.OnClickMusic();
        settings.OnClickSound();
        Assert.Equal("false", Saver.GetMusicSwitch());
        Assert.Equal("false", Saver.GetVolumeSwitch());
        // Turning both switches off saves "false" for each and zeroes music, effect and car
        // volume. Turning music back on restores only music to 1.
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { Game.Instance.Sound.MusicVolume, Game.Instance.Sound.EffectVolume, Game.Instance.Sound.CarVolume });
        settings.OnClickMusic();
        Assert.Equal("true", Saver.GetMusicSwitch());
        Assert.Equal(1f, Game.Instance.Sound.MusicVolume);

        // Starts level 0 from the start scene; the wait lets the level scene finish loading before
        // the pause menu is used.
        MVC.SendEvent(Consts.E_StartLevel, new LevelStartArgs { LevelIndex = 0 });
        Wait(0.2f);
        Get<LevelCanvas>("Canvas").Pausing();
        Assert.True(Shown("Canvas/Pause_Menu"));
        Assert.Equal(0f, Time.timeScale);
        Get<Pause>("Canvas/Pause_Menu").Resume();
        Assert.False(Shown("Canvas/Pause_Menu"));
        Assert.Equal(1f, Time.timeScale);

        GameObject level = Find("Canvas");
        Get<LevelCanvas>("Canvas").Pausing();
        // Restart puts the time scale back to 1 and reloads scene 3, so the Canvas found
        // afterwards is a new object. Home then returns to scene 2.
        Get<Pause>("Canvas/Pause_Menu").Restart();
        Wait(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.NotSame(level, Find("Canvas"));
        Get<Pause>("Canvas/Pause_Menu").Home();
        Wait(0.1f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void J07_RedeemCode_CodeGoesToNativeSideRepliesCreditDiamondsOrShowTheError()
    {
        Boot();
        Application.platform = RuntimePlatform.Android;
        Get<UIStart>("UIStart").OnClickRedeemCode();
        string log = Log(() => Redeem("VIP2024"));
        Assert.Contains("native com.unity3d.player.UnityPlayer.currentActivity.GetRedeemCode(VIP2024)", log);

        SDKInteractive sdk = Get<SDKInteractive>("SDKInteractive");
        // Reply "3" credits 300 diamonds on top of the starting 10, and the result panel shows
        // 300.
        sdk.GetRedeemCode("3");
        Assert.Equal(10 + 300, Saver.GetDiams());
        Assert.Equal("300", Text("UIStart/UIRedeemCode/GetResAnim(Clone)/txt_ResCount"));
        Wait(1.1f);
        // An error reply shows its message in the result panel and leaves the diamonds at 310.
        sdk.GetRedeemCodeErr("兑换码已使用");
        Assert.Equal("兑换码已使用", Text("UIStart/UIRedeemCode/GetResAnim(Clone)/txt_Tips"));
        Assert.Equal(310, Saver.GetDiams());
    }

    [Fact]
    public void RedeemCode_EmptyShowsItsTipAndTheSameCodeAgainSendsNothing()
    {
        Boot();
        Application.platform = RuntimePlatform.Android;
        Get<UIStart>("UIStart").OnClickRedeemCode();
        // Pressing ok with nothing typed shows the empty-input tip and makes no native call.
        string log = Log(() => Get<UIRedeemCode>("UIStart/UIRedeemCode").OnClickOk());
        Assert.Equal("输入不能为空", Text("UIStart/UIRedeemCode/GetResAnim(Clone)/txt_Tips"));
        Assert.DoesNotContain("GetRedeemCode", log);

        log = Log(() =>
        {
            Redeem("A1");
            Redeem("A1");
            Redeem("B2");
        });
        // Splitting on the call text and subtracting one counts its occurrences. The repeated A1
        // is sent once, while B2, a different code, is sent.
        Assert.Equal(1, log.Split("GetRedeemCode(A1)").Length - 1);
        Assert.Contains("GetRedeemCode(B2)", log);

        // A code the native side turned down may be sent again.
        Get<SDKInteractive>("SDKInteractive").GetRedeemCodeErr("网络错误");
        Assert.Contains("GetRedeemCode(B2)", Log(() => Redeem("B2")));
    }

    [Fact]
    public void J08_AboutUs_NativeOpensItShowsTheVersionLinksGoNativeAndItCloses()
    {
        Boot();
        Application.platform = RuntimePlatform.Android;
        SDKInteractive sdk = Get<SDKInteractive>("SDKInteractive");
        // Opening About Us from native shows the panel and asks the native side for the version
        // name; the later VersionName reply fills the version text.
        string log = Log(() => sdk.OpenAboutUs());
        Assert.True(Shown("UIStart/UIAboutUs"));
        Assert.Contains("currentActivity.GetVersionName()", log);
        sdk.VersionName("1.0.3");
        Assert.Equal("1.0.3", Text("UIStart/UIAboutUs/txt_Version"));

        UIAboutUs about = Get<UIAboutUs>("UIStart/UIAboutUs");
        log = Log(() =>
        {
            about.OnClickQQ();
            about.OnClickEmail();
        });
        Assert.Contains("currentActivity.SkipQQChat()", log);
        Assert.Contains("currentActivity.SkipEmail()", log);
        // E_AboutUs toggles the panel: the first send hides it, the second shows it again.
        MVC.SendEvent(Consts.E_AboutUs);
        Assert.False(Shown("UIStart/UIAboutUs"));
        MVC.SendEvent(Consts.E_AboutUs);
        Assert.True(Shown("UIStart/UIAboutUs"));
        about.Hide();
        Assert.False(Shown("UIStart/UIAboutUs"));
    }

    [Fact]
    public void J22_NativeCallbacks_PayKeysAndTheOtherCallbacksSendTheirEvents()
    {
        Boot();
        Spy spy = Listen("V_Spy", Consts.S_BuyDiams, Consts.S_GetGift, Consts.S_PayError, Consts.S_RedeemCode, Consts.S_RedeemCodeErr,
            Consts.S_RemoveadAds, Consts.S_GoodComment, Consts.S_CommentBack, Consts.S_PayClose, Consts.S_OpenAboutUs,
            Consts.S_HasVideo, Consts.S_HasInterstitial, Consts.S_NoAwardAds, Consts.S_VideoBack, Consts.S_VersionName);
        SDKInteractive sdk = Get<SDKInteractive>("SDKInteractive");
        // Pay keys 1 to 8 send S_BuyDiams with the key, and keys 9 and 10 send S_GetGift. Keys 11
        // and 12 produce no recorded event, so the expected list lists none for them.
        for (int key = 1; key <= 12; key++)
            sdk.BuyDiams(key.ToString());
        sdk.PayError();
        sdk.GetRedeemCode("2");
        sdk.GetRedeemCodeErr("bad");
        sdk.ShowAdTip();
        sdk.ShowComment();
        sdk.CommentBack("100");
        sdk.PayClose();
        sdk.OpenAboutUs();
        sdk.HasVideo("end");
        sdk.HasInterstitial("end");
        sdk.NoAwardAds("free");
        sdk.VideoBack("free");
        sdk.VersionName("1.0");
        // The expected order follows the call order above. ShowAdTip maps to S_RemoveadAds and
        // ShowComment maps to S_GoodComment.
        string[] expected = Enumerable.Range(1, 8).Select(k => "S_BuyDiams " + k).Concat(new[]
        {
            "S_GetGift 9", "S_GetGift 10", "S_PayError ", "S_RedeemCode 2", "S_RedeemCodeErr bad", "S_RemoveadAds ",
            "S_GoodComment ", "S_CommentBack 100", "S_PayClose ", "S_OpenAboutUs ", "S_HasVideo end", "S_HasInterstitial end",
            "S_NoAwardAds free", "S_VideoBack free", "S_VersionName 1.0"
        }).ToArray();
        Assert.Equal(expected, spy.Heard);
        // OpenQuit asks the application to quit, as shown by Application.isQuitting.
        sdk.OpenQuit();
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void MVC_ANewControllerPerEventLastRegistrationWinsAndViewsGetOnlyTheirEvents()
    {
        Boot();
        Counted.Runs.Clear();
        MVC.RegisterController("T_Event", typeof(Counted));
        MVC.SendEvent("T_Event");
        MVC.SendEvent("T_Event");
        MVC.RegisterController("T_Event", typeof(Recounted));
        MVC.SendEvent("T_Event");
        Assert.Equal(new[] { typeof(Counted), typeof(Counted), typeof(Recounted) }, Counted.Runs.Select(c => c.GetType()));
        // Two sends under one registration create two distinct controller instances. Registering
        // again under the same event name replaces the type used.
        Assert.NotSame(Counted.Runs[0], Counted.Runs[1]);

        Spy heard = Listen("V_Heard", "T_Event");
        Spy deaf = Listen("V_Deaf", "T_Other");
        // Only the view whose attention list holds T_Event records it, together with its data.
        MVC.SendEvent("T_Event", 5);
        Assert.Equal(new[] { "T_Event 5" }, heard.Heard);
        Assert.Empty(deaf.Heard);
    }

    [Fact]
    public void J23_DataTables_LoadIntoRecordsKeyedByIdAndReloadAfterRelease()
    {
        Boot();
        StaticData data = Game.Instance.StaticData;
        // Row counts per table: 8 cars, 4 shop entries, 60 levels, 6 achievements and 11 upgrades.
        // Car ids run 1 to 8 in that order, and each level's key equals its id.
        Assert.Equal(new[] { 8, 4, 60, 6, 11 }, new[] { data.CarInfo.Count, data.ShopInfo.Count, data.LevelInfo.Count, data.AchieveInfo.Count, data.UpgradeInfo.Count });
        Assert.Equal(Enumerable.Range(1, 8), data.CarInfo.Values.Select(c => c.id));
        Assert.All(data.LevelInfo, l => Assert.Equal(l.Key, l.Value.id));
        CarInfo jeep = data.CarInfo[1];
        Assert.Equal(("吉普车", 1000f, 30f, 0, "新手车辆 操控平稳"), (jeep.name, jeep.motorPower, jeep.fuelTime, jeep.carPrice, jeep.carInfo));
        Assert.Equal(("1_12_60", "10_20_50"), (data.AchieveInfo[1].goal, data.AchieveInfo[1].award));
        Assert.Equal(0.2f, data.UpgradeInfo[Consts.motorPowerParam].parameter);

        // After release the car table reference is null; Init reloads it, and the DataTools
        // lookups see the same 8 cars and 60 levels.
        DataTools.ReleaseData();
        Assert.Null(DataTools.dataCarInfo);
        DataTools.Init();
        Assert.Equal(8, DataTools.GetCarListLength());
        Assert.Equal("吉普车", DataTools.GetCarName(1));
        Assert.Equal(60, DataTools.GetLevelListLength());
    }

    [Fact]
    public void LoadData_FirstLineIsTheHeaderRowsKeyedByFirstCellShortLinesSkippedLongRowThrows()
    {
        // The CSV files are written where LoadData reads from, under Resources/Data in the test's
        // base directory, and are removed in finally.
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Data");
        string rows = Path.Combine(dir, "T_Rows.csv");
        string longRow = Path.Combine(dir, "T_LongRow.csv");
        try
        {
            // The header names the columns, and the first cell keys each row. The one-cell line
            // "ab" and the empty line yield no record. "9,van" is kept without a price entry.
            File.WriteAllText(rows, "id,name,price\n7,jeep,100\nab\n\n9,van\n");
            File.WriteAllText(longRow, "id,name\n1,jeep,100\n");
            Dictionary<string, Dictionary<string, string>> table = DataTools.LoadData("", "T_Rows");
            Assert.Equal(new[] { "7", "9" }, table.Keys);
            Assert.Equal(new Dictionary<string, string> { { "id", "7" }, { "name", "jeep" }, { "price", "100" } }, table["7"]);
            Assert.False(table["9"].ContainsKey("price"));
            // A row with more cells than the header has names throws IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => DataTools.LoadData("", "T_LongRow"));
        }
        finally
        {
            File.Delete(rows);
            File.Delete(longRow);
        }
    }

    [Fact]
    public void J24_SaveRules_UpgradePriceAndFormulaShopAmountsByProgressAchievementTipsAndTimeStamp()
    {
        Boot();
        // Level 3 at step 2 costs 900, and level 1 at step 0 costs 100.
        Assert.Equal(900, Saver.UpgradePrice(3, 2));
        Assert.Equal(100, Saver.UpgradePrice(1, 0));
        // With the motor parameter 0.2, two upgrades give 1000 × (1 + 0.2 × 2) = 1400. Zero
        // upgrades leave 1000 unchanged.
        Assert.Equal(1400, Saver.UpgradeFormula(1000, 2, Consts.motorPowerParam), 2);
        Assert.Equal(1000f, Saver.UpgradeFormula(1000, 0, Consts.motorPowerParam));

        // Pack 2 gives 2 x the paid base and 0.2 x the free base; each base grows with level progress.
        Assert.Equal((4800, 280), (Saver.GetBuyGoldsNum(2), Saver.GetFreeGoldsNum(2)));
        // Progress 4 lifts the paid base from 2400 to 2900 and the free base from 1400 to 1650,
        // giving 5800 and 330 for pack 2. Pack 1 gives no free amount.
        Saver.SetLevelProgress(4);
        Assert.Equal((5800, 330), (Saver.GetBuyGoldsNum(2), Saver.GetFreeGoldsNum(2)));
        Assert.Equal(0, Saver.GetFreeGoldsNum(1));

        // Achievement 0 (entry 1) has tiers 1_12_60.
        Assert.False(Saver.AchieveTips());
        // Reaching tier 1's goal of 1 raises the tip until that tier is claimed. With progress 60
        // and all three tiers claimed, no tip remains.
        Saver.SetAchieveProgress(0, 1);
        Assert.True(Saver.AchieveTips());
        Saver.SetAchieveLvProgress(0, 1);
        Assert.False(Saver.AchieveTips());
        Saver.SetAchieveProgress(0, 60);
        Saver.SetAchieveLvProgress(0, 3);
        Assert.False(Saver.AchieveTips());

        // GetNowTime returns Unix seconds in UTC, within one second of the system clock.
        Assert.InRange(Saver.GetNowTime(), DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 1);
    }
}
