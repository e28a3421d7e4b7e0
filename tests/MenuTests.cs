/*
 * Drives the menu scene through xUnit scenarios. Each test boots to scene 2 with preset save data,
 * fires buttons or component methods, and asserts on saved values, shown objects and label texts.
 * The small helpers turn object paths under MenuTools into components, so most assertions read as
 * paths. Paid and ad rewards happen in two steps: a click is expected to log a native call, and a
 * later SDKInteractive callback (BuyDiams, VideoBack, CommentBack) applies the reward. Assertions
 * placed between those two steps check that nothing was credited early. Wait gives coroutines and
 * animations time to finish before values are read.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scene: sign-in, menu, maps, cars, upgrade, levels, shop, achievements.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Fetched again on each access. Tests call its methods directly to play the native side's
    /// replies, such as payment, video and comment callbacks.
    /// </summary>
    private static SDKInteractive Native => Get<SDKInteractive>("SDKInteractive");

    /// <summary>A menu entry on a day whose sign-in is claimable, with n - 1 days claimed (the day boundary just passed).</summary>
    private static void SignDay(int n)
    {
        // The update time is put 100 below GetNowTime and the claimed count set to n - 1, so day
        // n's slot (index n - 1) is the claimable one. For example, SignDay(3) leaves days 1 and 2
        // claimed and btn_Sign2 enabled.
        BootTo(2, () =>
        {
            Saver.SetUpdateTime((Saver.GetNowTime() - 100).ToString());
            Saver.SetSignIn(n - 1);
        });
    }

    private static void Click(string path)
    {
        // Invokes the listeners directly, which skips raycasts and interactability. The
        // tenth-second wait lets objects spawned by the handler exist before the assertions run.
        Get<Button>(path).onClick.Invoke();
        Wait(0.1f);
    }

    private static bool Enabled(string path)
    {
        // Reads Behaviour.enabled, not Button.interactable, so assertions check whether the
        // component itself is switched off.
        return Get<Button>(path).enabled;
    }

    private static string Sprite(string path)
    {
        // Compares the sprite's name, which is how a runtime swap such as a gift icon or
        // buy-button style is observed.
        return Get<Image>(path).overrideSprite.name;
    }

    private static GameObject[] Items(string path)
    {
        Transform t = Find(path).transform;
        // Direct children only, in hierarchy order, so an index matches an entry's position within
        // its grid or row.
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject).ToArray();
    }

    private static string Child(GameObject g, string name)
    {
        // A missing child makes Find return null, and the test then fails with a
        // NullReferenceException at this lookup.
        return g.transform.Find(name).GetComponent<Text>().text;
    }

    // ---------------------------------------------------------------- jobs

    [Fact]
    public void J09_SignIn_ClaimsTodaysRewardOnce()
    {
        // Day 1 is claimable and nothing has been claimed yet.
        SignDay(1);
        // A sign-in video is reported as available; even so, once the claim is made the double
        // button is expected hidden.
        Native.HasVideo("signin");
        Assert.True(Shown("MenuTools/Sign"));
        Assert.True(Enabled("MenuTools/Sign/btn_Sign0"));
        Assert.False(Enabled("MenuTools/Sign/btn_Sign1"));

        // Day 1 pays 500 golds from 0, the claimed count becomes 1, and the claim flag is saved as
        // the string "false".
        Get<UISign>("MenuTools/Sign").GetSignAward();
        Wait(0.1f);
        Assert.Equal(500, Saver.GetGolds());
        Assert.Equal(1, Saver.GetSignIn());
        Assert.Equal("false", Saver.GetSignIsTime());
        Assert.Equal("500", Text("MenuTools/Sign/GetAnimation(Clone)/txt_Num"));
        Assert.True(Shown("MenuTools/Sign/img_SignsOk0"));
        Assert.False(Enabled("MenuTools/Sign/btn_Get"));
        Assert.False(Shown("MenuTools/Sign/btn_DoubleGet"));

        // Closed and opened again: today's slot shows claimed, nothing is claimable.
        Get<MapSelect>("MenuTools/MapSelect").OnClickSign();
        // Two toggles close and reopen the panel, so the checks below run against a refreshed
        // panel rather than the post-claim state.
        Get<MapSelect>("MenuTools/MapSelect").OnClickSign();
        Assert.True(Shown("MenuTools/Sign/img_SignsOk0"));
        Assert.False(Enabled("MenuTools/Sign/btn_Get"));
        // All seven day buttons are off, because the only claimable day has been used.
        Assert.All(Enumerable.Range(0, 7), i => Assert.False(Enabled("MenuTools/Sign/btn_Sign" + i)));
    }

    [Fact]
    public void J10_Menu_OpensBackSceneCountsDownGiftsAndPaysGiftsAndComment()
    {
        // BackScene "Car" should open car select directly, and the gift deadline is set 3 seconds
        // ahead.
        BootTo(2, () =>
        {
            PlayerPrefs.SetString("BackScene", "Car");
            PlayerPrefs.SetString("giftCountDown", (Saver.GetNowTime() + 3).ToString());
        });
        // Platform is switched to Android before the clicks whose logged native calls are
        // asserted.
        Application.platform = RuntimePlatform.Android;
        // The looping source is the one checked as background music.
        AudioSource music = Find("Game").GetComponents<AudioSource>().First(a => a.loop);
        Assert.Equal("bg_music1", music.clip.name);
        Assert.True(music.isPlaying);
        Assert.True(Shown("MenuTools/CarSelect"));
        Assert.False(Shown("MenuTools/MapSelect"));
        // BackScene is cleared to "0" once read, so the redirect only happens on this entry.
        Assert.Equal("0", PlayerPrefs.GetString("BackScene"));
        Assert.True(Shown("MenuTools/Sign"));

        // Gift countdown: h:m:s to the saved time, then the limited gift's time is over.
        Assert.Matches("^00:00:0[1-4]$", Text("MenuTools/txt_giftCountDown"));
        Wait(4);
        Assert.Equal("00:00:00", Text("MenuTools/txt_giftCountDown"));
        Assert.Equal(3, PlayerPrefs.GetInt("GetGift3"));

        // Gift 3 (red car, opened at Start): asks the native side to pay, the callback unlocks car 7.
        Click("MenuTools/giftIcon");
        Assert.True(Shown("MenuTools/redCarIcon"));
        // The pay call's first argument is the price and its second the id that BuyDiams later
        // echoes; golds stay at 0 until BuyDiams("9") arrives.
        Assert.Contains(".pay(6, 9, 限时礼包, 限时礼包)", Log(() => Click("MenuTools/btn_getGift")));
        Assert.Equal(0, Saver.GetGolds());
        Native.BuyDiams("9");
        Wait(0.1f);
        Assert.Equal(3, Saver.GetCarUnlock(7));
        // 8888 golds from 0, car 7 unlocked (value 3), achievement 3 at 1, and the flow moves on
        // to the upgrade screen for car 7.
        Assert.Equal(8888, Saver.GetGolds());
        Assert.Equal(7, Saver.GetCurrentShowCar());
        Assert.Equal(7, Saver.GetSelect("CarSelect"));
        Assert.Equal(1, Saver.GetAchieveProgress(3));
        Assert.False(Shown("MenuTools/redCarIcon"));
        Assert.False(Shown("MenuTools/CarSelect"));
        Assert.True(Shown("MenuTools/Upgrade"));
        Assert.Equal("升级汽车", Text("MenuTools/Upgrade/InfoTXT"));

        // Now the yellow gift 4: car 4 and 12888 coins; then no gift is left.
        Assert.Equal("GiftIcon4", Sprite("MenuTools/giftIcon"));
        Click("MenuTools/giftIcon");
        Assert.Contains(".pay(6, 10, 新手礼包, 新手礼包)", Log(() => Click("MenuTools/btn_getGift")));
        Native.BuyDiams("10");
        Wait(0.1f);
        Assert.Equal(3, Saver.GetCarUnlock(4));
        // 12888 is added on top of 8888, for 21776.
        Assert.Equal(8888 + 12888, Saver.GetGolds());
        Assert.Equal(4, Saver.GetCurrentShowCar());
        Assert.Equal(2, Saver.GetAchieveProgress(3));
        Assert.False(Shown("MenuTools/giftIcon"));

        // A good comment pays 100 diamonds; none for a 0 answer.
        Native.CommentBack("0");
        Assert.Equal(10, Saver.GetDiams());
        Native.CommentBack("1");
        Wait(0.1f);
        Assert.Equal(110, Saver.GetDiams());
        // Last is used because earlier rewards left other GetAnimation clones under MenuTools.
        Assert.Equal("100", Tree(Find("MenuTools")).Last(g => g.name == "GetAnimation(Clone)").GetComponent<GetAnimation>().txt_Num.text);

        MenuTools menu = Get<MenuTools>("MenuTools");
        menu.GetShoping("Golds");
        Assert.True(Shown("MenuTools/ShopUI"));
        menu.OnClickAchieve();
        Assert.True(Shown("MenuTools/UIAchievement"));
        // The back action loads scene 1 after a delay, which is why the test waits before checking
        // buildIndex.
        menu.MapGoBack();
        Wait(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Shown("UIStart"));
    }

    [Fact]
    public void J11_MapSelect_LocksMapsAboveProgressAnimatesUnlockOnceAndPicks()
    {
        BootTo(2, () =>
        {
            // Map progress is 2 but only map 1's animation flag is set, so map 2 counts as newly
            // reached.
            Saver.SetMapProgress(2);
            PlayerPrefs.SetInt("MapLockAnimation1", 3);
        });
        MapSelect maps = Get<MapSelect>("MenuTools/MapSelect");
        Assert.True(Shown("MenuTools/MapSelect"));
        Assert.False(Shown("MenuTools/MapSelect/Locks1"));
        Assert.True(Enabled("MenuTools/MapSelect/ItemType_obj1"));
        Assert.All(new[] { 3, 4 }, i =>
        {
            Assert.True(Shown("MenuTools/MapSelect/Locks" + i));
            Assert.False(Enabled("MenuTools/MapSelect/ItemType_obj" + i));
        });

        // Map 2 was just reached: its lock goes after the animation, then it's saved as played.
        Assert.True(Shown("MenuTools/MapSelect/ItemType_obj2/MapLockAnimation(Clone)"));
        Assert.True(Shown("MenuTools/MapSelect/Locks2"));
        Assert.False(Enabled("MenuTools/MapSelect/ItemType_obj2"));
        // After 1.5 s the lock is gone, the button is enabled, and MapLockAnimation2 is saved as
        // 3. The re-entry check at the end of this test expects that saved flag to stop a replay.
        Wait(1.5f);
        Assert.False(Shown("MenuTools/MapSelect/Locks2"));
        Assert.True(Enabled("MenuTools/MapSelect/ItemType_obj2"));
        Assert.Equal(3, PlayerPrefs.GetInt("MapLockAnimation2"));
        Assert.Null(Find("MenuTools/MapSelect/ItemType_obj2").transform.Find("MapLockAnimation(Clone)"));

        // Picking map 2 saves it as the map selection and moves on to car select.
        maps.SelectCurrent(2);
        Wait(0.1f);
        Assert.Equal(2, Saver.GetSelect("MapSelect"));
        Assert.False(Shown("MenuTools/MapSelect"));
        Assert.True(Shown("MenuTools/CarSelect"));

        // Back on the map screen: no second animation.
        Get<UICarSelect>("MenuTools/CarSelect").OnClickBack();
        Wait(0.1f);
        Assert.Null(Find("MenuTools/MapSelect/ItemType_obj2").transform.Find("MapLockAnimation(Clone)"));
        Assert.False(Shown("MenuTools/MapSelect/Locks2"));
    }

    [Fact]
    public void J12_CarSelect_PagesCarsWithStatsAndPriceThenUpgradeOrMaps()
    {
        BootTo(2, () =>
        {
            // 5234 golds with car 0 already owned.
            Saver.SetGolds(5234);
            Saver.SetCarUnlock(0, 3);
        });
        // Selecting map 0 opens car select on car 0.
        Get<MapSelect>("MenuTools/MapSelect").SelectCurrent(0);
        Wait(0.1f);
        const string S = "MenuTools/CarSelect/CarScroll/";
        ButtonScrollRect scroll = Get<ButtonScrollRect>("MenuTools/CarSelect/CarScroll");
        Assert.Equal("5234", Text("MenuTools/CarSelect/coinsTXT"));
        Assert.Equal("吉普车\n新手车辆 操控平稳", Text(S + "carInfo"));
        Assert.False(Shown(S + "bnt_buyCar")); // owned
        // The third argument compares to three decimals, because fill amounts are floats.
        Assert.Equal(0.6f, Get<Image>(S + "CarInfoBar0").fillAmount, 3);
        Assert.Equal(Color.white, Get<Image>(S + "stars0").color);
        Assert.Equal(Color.grey, Get<Image>(S + "stars1").color);
        Assert.False(Shown(S + "btn_Up"));

        scroll.BtnNext();
        Assert.Equal(1, Saver.GetCurrentShowCar());
        Assert.Equal("越野车\n抓地力更强", Text(S + "carInfo"));
        // Values are rounded to three decimals so float noise in the bar fills cannot fail the
        // sequence comparison.
        Assert.Equal(new[] { 0.64f, 0.3f, 0.3f, 0.64f }, Enumerable.Range(0, 4).Select(i => (float)Math.Round(Get<Image>(S + "CarInfoBar" + i).fillAmount, 3)));
        Assert.Equal(Color.white, Get<Image>(S + "stars1").color);
        Assert.Equal(Color.grey, Get<Image>(S + "stars2").color);
        Assert.True(Shown(S + "bnt_buyCar"));
        // Car 1 costs 5000 golds, which 5234 covers.
        Assert.Equal("5000", Text(S + "bnt_buyCar/txt_buyCarPrice"));
        Assert.True(Shown(S + "btn_Up"));

        // A drag a little past the page moves to the next one, then the view eases onto it.
        scroll.OnBeginDrag(new PointerEventData());
        // Pages sit 1/7 apart in normalized position (eight cars, indexes 0 to 7). Releasing 0.05
        // past page 1 exceeds the snapping deviation, so the index becomes 2 and the view eases to
        // 2/7 within the one-second wait.
        Get<ScrollRect>("MenuTools/CarSelect/CarScroll").horizontalNormalizedPosition = 1f / 7 + 0.05f;
        scroll.OnEndDrag(new PointerEventData());
        Wait(1);
        Assert.Equal(2, Saver.GetCurrentShowCar());
        Assert.Equal(2f / 7, Get<ScrollRect>("MenuTools/CarSelect/CarScroll").horizontalNormalizedPosition, 2);
        // BtnUp steps back one page, from 2 to 1.
        scroll.BtnUp();
        Assert.Equal(1, Saver.GetCurrentShowCar());

        Get<UICarSelect>("MenuTools/CarSelect").OnClickNext();
        Assert.False(Shown("MenuTools/CarSelect"));
        Assert.True(Shown("MenuTools/Upgrade"));
        Assert.Equal("购买汽车", Text("MenuTools/Upgrade/InfoTXT"));
        Assert.Equal("5000", Text("MenuTools/Upgrade/btn_buyCar/txt_buyCarPrice"));

        // Bought there: back on its page, no buy button.
        Get<Upgrade>("MenuTools/Upgrade").BuyCarSrue();
        Get<Upgrade>("MenuTools/Upgrade").OnClickBack();
        Assert.Equal("越野车\n抓地力更强", Text(S + "carInfo"));
        Assert.False(Shown(S + "bnt_buyCar"));
        Get<UICarSelect>("MenuTools/CarSelect").OnClickBack();
        Assert.False(Shown("MenuTools/CarSelect"));
        Assert.True(Shown("MenuTools/MapSelect"));
    }

    [Fact]
    public void J13_Upgrade_BuysAGoldCarThenUpgradesAPart()
    {
        BootTo(2, () =>
        {
            // Opens the upgrade screen directly for car 1, with 5200 golds.
            PlayerPrefs.SetString("BackScene", "Upgrade");
            Saver.SetCurrentShowCar(1);
            Saver.SetGolds(5200);
        });
        const string U = "MenuTools/Upgrade/";
        Upgrade upgrade = Get<Upgrade>("MenuTools/Upgrade");
        Assert.True(Shown("MenuTools/Upgrade"));
        Assert.Equal("购买汽车", Text(U + "InfoTXT"));
        Assert.True(Shown(U + "btn_buyCar"));
        Assert.False(Shown(U + "btn_play"));
        Assert.False(Shown(U + "upgradeBtns0"));
        Assert.Equal("5000", Text(U + "btn_buyCar/txt_buyCarPrice"));

        // BuyCar only opens the confirmation panel. BuyCarSrue then pays 5000, leaving 200, and
        // leaves diamonds untouched.
        upgrade.BuyCar();
        Assert.True(Shown(U + "shopPlane"));
        upgrade.BuyCarSrue();
        Assert.False(Shown(U + "shopPlane"));
        Assert.Equal(200, Saver.GetGolds());
        Assert.Equal(10, Saver.GetDiams());
        Assert.Equal(3, Saver.GetCarUnlock(1));
        Assert.Equal("升级汽车", Text(U + "InfoTXT"));
        Assert.True(Shown(U + "btn_play"));
        Assert.Equal("200", Text(U + "CoinsTXT"));
        // All four part prices read 200 for a freshly bought car.
        Assert.Equal(new[] { "200", "200", "200", "200" }, new[] { "priceFuelTXT", "priceTorqueTXT", "priceSpeedTXT", "priceSuspensionTXT" }.Select((t, i) => Text(U + "upgradeBtns" + i + "/" + t)));

        // The engine's info panel: its price, and its button upgrades.
        upgrade.OnClickInfo(2);
        Assert.True(Shown(U + "UpgradePlane"));
        Assert.Equal("200", Text(U + "txt_Price"));
        Click(U + "btn_Upgrade");
        Assert.Equal(0, Saver.GetGolds());
        Assert.Equal(2, Saver.GetEngineLv(1));
        Assert.Equal("2 / 6", Text(U + "TorqueTXT"));
        // Price grows with level: 200 at level 1 and 400 at level 2, and in a later test 800 at
        // level 4.
        Assert.Equal("400", Text(U + "upgradeBtns1/priceTorqueTXT"));
        Assert.Equal(2f, Get<Slider>(U + "slider_Lv1").value);
        Assert.False(Shown(U + "UpgradePlane"));
    }

    [Fact]
    public void J14_LevelSelect_ShowsMapsLevelsLockedBeyondProgressAndStartsOne()
    {
        BootTo(2, () =>
        {
            // Level select for map 1 with level progress 13, and 2 stars saved for level index 12.
            PlayerPrefs.SetString("BackScene", "Level");
            Saver.SetSelect("MapSelect", 1);
            Saver.SetLevelProgress(13);
            Saver.SetPassStar(12, 2);
        });
        // The three rows hold 3, 4 and 5 items, flattened into one list of 12.
        GameObject[] levels = Enumerable.Range(0, 3).SelectMany(r => Items("MenuTools/LevelSelect/LvItems" + r)).ToArray();
        Assert.True(Shown("MenuTools/LevelSelect"));
        Assert.Equal(new[] { 3, 4, 5 }, Enumerable.Range(0, 3).Select(r => Items("MenuTools/LevelSelect/LvItems" + r).Length));
        Assert.Equal(Enumerable.Range(13, 12).Select(n => n.ToString()), levels.Select(l => Child(l, "txt_Level")));
        // With progress 13, the items labelled 13 to 15 are open and 16 is locked.
        Assert.Equal(new[] { false, false, false, true }, levels.Take(4).Select(l => l.transform.Find("img_Lock").gameObject.activeSelf));
        Assert.Equal(new[] { true, true, true, false }, levels.Take(4).Select(l => l.GetComponent<Button>().enabled));
        // Stars saved at index 12 appear on the item labelled 13, so labels are the index plus
        // one.
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => levels[0].transform.Find("stars" + i).gameObject.activeSelf));

        // The item labelled 14 starts PlayLevelIndex 13 in scene 3 and spawns that level's terrain
        // prefab.
        levels[1].GetComponent<Button>().onClick.Invoke();
        Wait(0.2f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(13, MVC.GetModel<GameModel>().PlayLevelIndex);
        Assert.NotNull(Find("Canvas/TerrainLevelGird/TerrainLevel13(Clone)"));

        // Back in the menu's level screen, "go on" starts the next level to play.
        PlayerPrefs.SetString("BackScene", "Level");
        Singleton<Game>.Instance.LoadScene(2);
        Wait(0.2f);
        // Go-on starts the next index, 14.
        Get<UILevelSelect>("MenuTools/LevelSelect").OnClickGoOn();
        Wait(0.2f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(14, MVC.GetModel<GameModel>().PlayLevelIndex);
    }

    [Fact]
    public void J15_Shop_ListsPacksAsksNativeToPayAndCreditsPaidPacks()
    {
        BootTo(2);
        Application.platform = RuntimePlatform.Android;
        MenuTools menu = Get<MenuTools>("MenuTools");
        // On the gold page, the first pack has no bonus marker and the second shows a 280 bonus.
        menu.GetShoping("Golds");
        Wait(0.1f);
        GameObject[] packs = Items("MenuTools/ShopUI/grid");
        Assert.Equal(new[] { "2400", "4800", "12000", "24000" }, packs.Select(p => Child(p, "txt_BuyCount")));
        Assert.Equal(new[] { "6", "12", "30", "68" }, packs.Select(p => Child(p, "txt_BuyPrice")));
        Assert.False(packs[0].transform.Find("Img_Add").gameObject.activeSelf);
        Assert.Equal("280", Child(packs[1], "txt_AddNum"));

        string log = Log(() => packs[1].transform.Find("Btn_Buy").GetComponent<Button>().onClick.Invoke());
        // Price 12 and id 2. The 4800 + 280 = 5080 is credited only when BuyDiams("2") arrives.
        Assert.Contains(".pay(12, 2, 4800金币, 充值4800金币，赠送280金币，获得5080金币)", log);
        Assert.Equal(0, Saver.GetGolds());
        Native.BuyDiams("2");
        Wait(0.1f);
        Assert.Equal(5080, Saver.GetGolds());
        Assert.Equal("5080", Text("MenuTools/ShopUI/GetResAnim(Clone)/txt_ResCount"));
        // The map screen's coin label is also expected to show the new total.
        Assert.Equal("5080", Text("MenuTools/MapSelect/coinsTXT"));

        Get<UIShop>("MenuTools/ShopUI").OnClickBack();
        menu.GetShoping("Diams");
        Wait(0.1f);
        packs = Items("MenuTools/ShopUI/grid");
        Assert.Equal(new[] { "60", "130", "330", "700" }, packs.Select(p => Child(p, "txt_BuyCount")));
        // Diamond pack three is 330 + 30 = 360 for id 7.
        Assert.Contains(".pay(30, 7, 330宝石, 充值330宝石，赠送30宝石，获得360宝石)", Log(() => packs[2].transform.Find("Btn_Buy").GetComponent<Button>().onClick.Invoke()));
        Assert.Equal(10, Saver.GetDiams());
        Native.BuyDiams("7");
        // 10 + 360 = 370, asserted without a Wait.
        Assert.Equal(370, Saver.GetDiams());

        // ShowAdTip opens the ad-removal prompt, and PayClose replaces its text with a
        // billing-unavailable message.
        Native.ShowAdTip();
        Assert.True(Shown("MenuTools/ShopUI/switchPay"));
        Assert.Equal("付费1元永久去广告", Text("MenuTools/ShopUI/txt_AdTiP"));
        Native.PayClose();
        Assert.Equal("计费暂时不可用", Text("MenuTools/ShopUI/txt_AdTiP"));
    }

    [Fact]
    public void J16_Achievements_ListProgressAndClaimAReachedTier()
    {
        // Achievement 0 at progress 1 makes the map screen's tips marker visible.
        BootTo(2, () => Saver.SetAchieveProgress(0, 1));
        Assert.True(Shown("MenuTools/MapSelect/tips"));
        Get<MenuTools>("MenuTools").OnClickAchieve();
        GameObject[] rows = Items("MenuTools/UIAchievement/grid");
        Assert.Equal(6, rows.Length);
        Assert.Equal("通关达人", Child(rows[0], "txt_Name"));
        Assert.Equal(new[] { "1/1", "0/1" }, rows.Take(2).Select(r => Child(r, "txt_Progress")));
        Assert.Equal("10", Child(rows[0], "txt_Award"));
        // Only the reached row (1/1) has an enabled claim button.
        Assert.True(rows[0].GetComponent<AchievePreUI>().btn_Get.enabled);
        Assert.False(rows[1].GetComponent<AchievePreUI>().btn_Get.enabled);

        rows[0].GetComponent<AchievePreUI>().btn_Get.onClick.Invoke();
        Wait(0.1f);
        // Claiming pays the tier's 10 diamonds (10 to 20) and moves achievement 0 to its next
        // tier.
        Assert.Equal(20, Saver.GetDiams());
        Assert.Equal(1, Saver.GetAchieveLvProgress(0));
        // Rows are fetched again rather than reusing the earlier array. The next tier targets 12
        // with a 20 award, so the button is off and the tips marker clears.
        rows = Items("MenuTools/UIAchievement/grid");
        Assert.Equal(6, rows.Length);
        Assert.Equal("1/12", Child(rows[0], "txt_Progress"));
        Assert.Equal("20", Child(rows[0], "txt_Award"));
        Assert.False(rows[0].GetComponent<AchievePreUI>().btn_Get.enabled);
        Assert.False(Shown("MenuTools/MapSelect/tips"));
        Assert.Equal("20", Text("MenuTools/MapSelect/diamsTXT"));
    }

    // ---------------------------------------------------------------- rules

    [Fact]
    public void CarPaging_StopsAtTheEndsMovesOnePagePerDragAndPricesUnownedCars()
    {
        BootTo(2, () =>
        {
            PlayerPrefs.SetString("BackScene", "Car");
            Saver.SetCarUnlock(0, 3);
        });
        const string S = "MenuTools/CarSelect/CarScroll/";
        ButtonScrollRect scroll = Get<ButtonScrollRect>("MenuTools/CarSelect/CarScroll");
        ScrollRect rect = Get<ScrollRect>("MenuTools/CarSelect/CarScroll");
        Assert.True(Shown("MenuTools/CarSelect"));

        // BtnUp on car 0 changes nothing.
        scroll.BtnUp();
        Assert.Equal(0, Saver.GetCurrentShowCar());
        Assert.False(Shown(S + "btn_Up"));
        scroll.BtnNext();
        Assert.Equal(1, Saver.GetCurrentShowCar());

        // Eight presses from car 1 stop at 7, the last car, which hides btn_Next and eases the
        // view to position 1.
        for (int i = 0; i < 8; i++)
            scroll.BtnNext();
        Assert.Equal(7, Saver.GetCurrentShowCar());
        Assert.False(Shown(S + "btn_Next"));
        Assert.True(Shown(S + "btn_Up"));
        Wait(1);
        Assert.Equal(1f, rect.horizontalNormalizedPosition, 2);

        // Positive price: diamonds, its own sign; negative: golds, shown without the minus.
        Assert.True(Shown(S + "bnt_buyCar"));
        Assert.Equal("500", Text(S + "bnt_buyCar/txt_buyCarPrice"));
        Assert.Equal("bt_buy1", Sprite(S + "bnt_buyCar"));

        // Dragged to the far start: one page back; the view doesn't ease while dragging.
        scroll.OnBeginDrag(new PointerEventData());
        rect.horizontalNormalizedPosition = 0f;
        Wait(0.5f);
        Assert.Equal(0f, rect.horizontalNormalizedPosition);
        scroll.OnEndDrag(new PointerEventData());
        Assert.Equal(6, Saver.GetCurrentShowCar());
        Assert.True(Shown(S + "btn_Next"));

        // Within the deviation: stays.
        scroll.OnBeginDrag(new PointerEventData());
        // Only 0.005 past page 6 is within the deviation, so the index stays at 6.
        rect.horizontalNormalizedPosition = 6f / 7 + 0.005f;
        scroll.OnEndDrag(new PointerEventData());
        Assert.Equal(6, Saver.GetCurrentShowCar());

        // GoToIndex jumps straight to a car. Car 5 is priced in golds, and car 0 is owned and
        // first, so it has neither a buy button nor btn_Up.
        scroll.GoToIndex(5);
        Assert.Equal("20000", Text(S + "bnt_buyCar/txt_buyCarPrice"));
        Assert.Equal("car_buy", Sprite(S + "bnt_buyCar"));
        scroll.GoToIndex(0);
        Assert.False(Shown(S + "bnt_buyCar"));
        Assert.False(Shown(S + "btn_Up"));
    }

    [Fact]
    public void Upgrade_ChargesTheCurrentLevelsPriceStopsAtMaxAndCountsAFullCarOnce()
    {
        BootTo(2, () =>
        {
            // Car 0 with engine and fuel at 4, wheel and suspension at their maximum of 5, and
            // 1000 golds.
            PlayerPrefs.SetString("BackScene", "Upgrade");
            Saver.SetCarUnlock(0, 3);
            Saver.SetEngineLv(0, 4);
            Saver.SetFuelLv(0, 4);
            Saver.SetWheelLv(0, 5);
            Saver.SetSuspensionLv(0, 5);
            Saver.SetGolds(1000);
        });
        const string U = "MenuTools/Upgrade/";
        Upgrade upgrade = Get<Upgrade>("MenuTools/Upgrade");
        Assert.Equal("满级", Text(U + "upgradeBtns2/priceSpeedTXT"));
        Assert.Equal("800", Text(U + "upgradeBtns1/priceTorqueTXT"));

        // Engine 4 to 5 costs 800, leaving 200. Fuel is not maxed yet, so achievement 1 stays at
        // 0.
        upgrade.EngineUpgrade();
        Assert.Equal(200, Saver.GetGolds());
        Assert.Equal(5, Saver.GetEngineLv(0));
        Assert.Equal("满级", Text(U + "upgradeBtns1/priceTorqueTXT"));
        Assert.Equal(0, Saver.GetAchieveProgress(1));
        // At max a further call charges nothing and keeps the level.
        upgrade.EngineUpgrade();
        Assert.Equal(200, Saver.GetGolds());
        Assert.Equal(5, Saver.GetEngineLv(0));

        // At max the info panel shows "满级" and no upgrade button.
        upgrade.OnClickInfo(2);
        Assert.Equal("满级", Text(U + "txt_Price"));
        Assert.False(Shown(U + "btn_Upgrade"));
        upgrade.HideInfo();

        // Short of coins: the shop on its gold page, nothing charged.
        upgrade.FuelUpgrade();
        Assert.True(Shown("MenuTools/ShopUI"));
        Assert.Equal("buyBg_1", Sprite("MenuTools/ShopUI/TitleName"));
        Assert.Equal(200, Saver.GetGolds());
        Assert.Equal(4, Saver.GetFuelLv(0));
        // Id 1 adds 2400, the first gold pack, for 200 + 2400 = 2600.
        Native.BuyDiams("1");
        Get<UIShop>("MenuTools/ShopUI").OnClickBack();
        Assert.Equal(2600, Saver.GetGolds());

        // The last part to max: achievement 1 and CarLvFull, once.
        upgrade.FuelUpgrade();
        Assert.Equal(1800, Saver.GetGolds());
        Assert.Equal(1, Saver.GetAchieveProgress(1));
        Assert.Equal(3, PlayerPrefs.GetInt("CarLvFull0"));
        Assert.True(Shown(U + "tips"));
        upgrade.FuelUpgrade();
        upgrade.WheelUpgrade();
        upgrade.SuspensionUpgrade();
        Assert.Equal(1800, Saver.GetGolds());
        Assert.Equal(1, Saver.GetAchieveProgress(1));
    }

    [Fact]
    public void Upgrade_BuysDiamondCarsWithDiamondsAndSendsShortBuyersToTheirShopPage()
    {
        BootTo(2, () => PlayerPrefs.SetString("BackScene", "Car"));
        const string U = "MenuTools/Upgrade/";
        Upgrade upgrade = Get<Upgrade>("MenuTools/Upgrade");
        UIShop shop = Get<UIShop>("MenuTools/ShopUI");
        // Car 3 costs 100 diamonds, and its fuel icon button is off while the car is unowned.
        Get<ButtonScrollRect>("MenuTools/CarSelect/CarScroll").GoToIndex(3);
        Get<UICarSelect>("MenuTools/CarSelect").OnClickNext();
        Assert.Equal("100", Text(U + "btn_buyCar/txt_buyCarPrice"));
        Assert.Equal("bt_buy1", Sprite(U + "btn_buyCar"));
        Assert.False(Get<Button>(U + "icon_Fuel").enabled);

        // 10 diamonds for a 100-diamond car: the diamond shop, no confirmation.
        upgrade.BuyCar();
        Assert.False(Shown(U + "shopPlane"));
        Assert.True(Shown("MenuTools/ShopUI"));
        Assert.Equal("buyBg_2", Sprite("MenuTools/ShopUI/TitleName"));
        // Id 6 adds 140, taking diamonds from 10 to 150.
        Native.BuyDiams("6");
        shop.OnClickBack();
        Assert.Equal(150, Saver.GetDiams());

        // Golds are set to 7 only to show that a diamond purchase leaves them alone.
        Saver.SetGolds(7);
        upgrade.BuyCar();
        Assert.True(Shown(U + "shopPlane"));
        // 150 - 100 leaves 50 diamonds.
        upgrade.BuyCarSrue();
        Assert.Equal(50, Saver.GetDiams());
        Assert.Equal(7, Saver.GetGolds());
        Assert.Equal(3, Saver.GetCarUnlock(3));
        Assert.Equal("升级汽车", Text(U + "InfoTXT"));

        // A gold car with too few golds: the gold shop.
        upgrade.OnClickBack();
        // Car 2 is a gold car at 10000. With 7 golds, BuyCar skips confirmation, opens the gold
        // page and leaves the car locked.
        Get<ButtonScrollRect>("MenuTools/CarSelect/CarScroll").GoToIndex(2);
        Get<UICarSelect>("MenuTools/CarSelect").OnClickNext();
        Assert.Equal("10000", Text(U + "btn_buyCar/txt_buyCarPrice"));
        Assert.Equal("car_buy", Sprite(U + "btn_buyCar"));
        upgrade.BuyCar();
        Assert.False(Shown(U + "shopPlane"));
        Assert.Equal("buyBg_1", Sprite("MenuTools/ShopUI/TitleName"));
        Assert.Equal(0, Saver.GetCarUnlock(2));
    }

    [Fact]
    public void SignIn_EachDayPaysItsOwnReward()
    {
        // Each row gives the day, its golds and its extra diamonds. The expected totals assume
        // each SignDay boot starts from 0 golds and 10 diamonds.
        int[][] rewards = { new[] { 2, 1000, 0 }, new[] { 3, 0, 50 }, new[] { 4, 2000, 0 }, new[] { 5, 3000, 0 }, new[] { 6, 0, 100 }, new[] { 7, 0, 488 } };
        foreach (int[] r in rewards)
        {
            SignDay(r[0]);
            Assert.True(Enabled("MenuTools/Sign/btn_Sign" + (r[0] - 1)));
            // The previous day's slot shows its claimed mark.
            Assert.True(Shown("MenuTools/Sign/img_SignsOk" + (r[0] - 2)));
            Click("MenuTools/Sign/btn_Sign" + (r[0] - 1));
            Assert.Equal(r[1], Saver.GetGolds());
            Assert.Equal(10 + r[2], Saver.GetDiams());
            Assert.Equal(r[0], Saver.GetSignIn());
        }
    }

    [Fact]
    public void SignIn_DoublesOnlyForItsOwnVideoAndTheInterstitialOnlyTips()
    {
        // Day 3 is claimable, and its reward is 50 diamonds.
        SignDay(3);
        UISign sign = Get<UISign>("MenuTools/Sign");
        Assert.False(Shown("MenuTools/Sign/btn_DoubleGet"));
        // A video for another placement does not show the double button; an interstitial for
        // "signin" does.
        Native.HasVideo("free");
        Assert.False(Shown("MenuTools/Sign/btn_DoubleGet"));
        Native.HasInterstitial("signin");
        Assert.True(Shown("MenuTools/Sign/btn_DoubleGet"));

        // The interstitial pays nothing: a tip for 2 s.
        sign.DoubleGetSign();
        Wait(0.1f);
        Assert.Equal("点击广告才能获得奖励哦", Text("MenuTools/Sign/GetResAnim(Clone)/txt_Tips"));
        Assert.Equal(10, Saver.GetDiams());
        Assert.Equal(2, Saver.GetSignIn());
        Wait(2);
        Assert.Null(Find("MenuTools/Sign").transform.Find("GetResAnim(Clone)"));

        // A video asks the native side; only the "signin" placement's reward pays, doubled.
        Native.HasVideo("signin");
        Application.platform = RuntimePlatform.Android;
        // With a sign-in video available, the double button asks the native side to show the
        // "signin" video.
        Assert.Contains(".ShowVideo(signin)", Log(sign.DoubleGetSign));
        // A reward for "free" is ignored. The "signin" reward pays day 3's 50 doubled (10 + 100 =
        // 110) and marks day 3 claimed.
        Native.VideoBack("free");
        Assert.Equal(10, Saver.GetDiams());
        Native.VideoBack("signin");
        Wait(0.1f);
        Assert.Equal(110, Saver.GetDiams());
        Assert.Equal(3, Saver.GetSignIn());
        Assert.Equal("100", Text("MenuTools/Sign/GetAnimation(Clone)/txt_Num"));
        Assert.False(Enabled("MenuTools/Sign/btn_Get"));
    }
}
