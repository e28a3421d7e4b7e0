/*
 * Plays levels through the game's own entry points: the E_StartLevel event, UILevelSelect,
 * CarInput, LevelCanvas and the win and lost menus. Physics contacts are produced by sending
 * OnTriggerStay2D, OnTriggerExit2D, OnTriggerEnter2D and OnCollisionEnter2D to scene objects, with
 * the collider a real contact would carry. Each test starts on the fresh save GameTest.Boot gives,
 * with prefs set before the first frame. It then advances time with Wait and reads labels,
 * sliders, visibility and Saver values. Objects are reached by hierarchy paths built from the Car
 * and Track formats, so a renamed prefab or child makes Find throw. Wait amounts matter, because
 * fuel, jump awards, delayed removals and the menus all run on time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A level (scene 3): starting it, driving, winning, losing and reviving, the track's objects, and
/// the rules under them (GameModel.EndLevel, UIWin's stars and awards, fuel, jump award, revive).
/// </summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// {0} is the car index; the spawned car's name carries the (Clone) suffix under
    /// Canvas/StartPoint.
    /// </summary>
    private const string Car = "Canvas/StartPoint/Car{0}(Clone)";
    /// <summary>
    /// {0} is the level index, the same number as LevelStartArgs.LevelIndex and
    /// Model.PlayLevelIndex (J17 finds TerrainLevel13 for level 13).
    /// </summary>
    private const string Track = "Canvas/TerrainLevelGird/TerrainLevel{0}(Clone)";

    /// <summary>
    /// A later run that starts a level through StartLevelCommand, as the level screen does.
    /// </summary>
    private static void StartLevel(int level, Action prefs = null)
    {
        Boot(false, prefs);
        // Sent as an event, so whatever handles E_StartLevel loads scene 3; the 0.2 s wait lets
        // the load finish before the test reads the scene.
        MVC.SendEvent(Consts.E_StartLevel, new LevelStartArgs { LevelIndex = level });
        Wait(0.2f);
    }

    private static string Body(int car = 0)
    {
        return string.Format(Car, car) + "/Body";
    }

    private static string Ground(int level = 0)
    {
        return string.Format(Track, level) + "/Ground";
    }

    /// <summary>Both wheels of the car touch (Stay) or leave (Exit) the track's ground.</summary>
    private static void Wheels(string message, int car = 0, int level = 0)
    {
        // Each message goes to the Ground object with one wheel's Collider2D as its argument, the
        // way a trigger contact reaches GroundCollision, which tracks the two wheels separately
        // (see J21).
        foreach (string wheel in new[] { "Drive_Wheel", "Wheel_1" })
            Find(Ground(level)).SendMessage(message, Get<Collider2D>(string.Format(Car, car) + "/" + wheel));
    }

    private static void HeadOnGround(int car = 0)
    {
        // J20 shows that this contact ends in the revive panel, or in the lost menu, about 1.7 s
        // later.
        Find(Body(car) + "/Head").SendMessage("OnCollisionEnter2D", new Collision2D(Find(Ground())));
    }

    private static GameModel Model
    {
        get { return MVC.GetModel<GameModel>(); }
    }

    [Fact]
    public void J17_StartLevel_SetsLevelAndMapStashesCoinsSelectsShownCarAndLoadsScene3()
    {
        BootTo(2, () =>
        {
            Saver.SetGolds(1234);
            Saver.SetDiams(56);
            Saver.SetLevelProgress(12);
            Saver.SetCurrentShowCar(3);
        });
        // Picked from the menu (scene 2), as a player would; the saved progress is 12.
        Get<UILevelSelect>("MenuTools/LevelSelect").SelectCurrent(13);
        Wait(0.2f);

        Assert.Equal(13, Model.PlayLevelIndex);
        // 13 / 12 rounds down to 1, consistent with the map ends 11, 23, 35, 47 and 59 in the
        // EndLevel test.
        Assert.Equal(1, Model.PlayMapIndex);
        Assert.Equal(1234, PlayerPrefs.GetInt("TempGolds"));
        Assert.Equal(56, PlayerPrefs.GetInt("TempDiams"));
        // CarSelect takes the car shown in the menu, and scene 3 then spawns that car, Car3.
        Assert.Equal(3, Saver.GetSelect("CarSelect"));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Scenes.Find(string.Format(Track, 13)));
        Assert.NotNull(Scenes.Find(string.Format(Car, 3)));
    }

    [Fact]
    public void J18_DriveLevel_SpawnsUpgradedCarCountsTimeAndFuelDrivesJointsPaysJumpAndCameraFollows()
    {
        StartLevel(3, () =>
        {
            Saver.SetGolds(100);
            Saver.SetCurrentShowCar(1);
            Saver.SetEngineLv(1, 2);
            Saver.SetWheelLv(1, 3);
            Saver.SetSuspensionLv(1, 2);
        });
        // Car 2's row (index 1): mass 1.2, friction 1.5, bounciness 0.1, power 1200, top speed 32,
        // boost 3, damping 0.5, frequency 4, fuel 32; raised by the part levels.
        Assert.NotNull(Scenes.Find(string.Format(Track, 3) + "/WinTrigger"));
        Rigidbody2D body = Get<Rigidbody2D>(Body(1));
        // Each value is the row's value scaled: mass 1.2 × 1.1 = 1.32, friction 1.5 × 1.3 = 1.95,
        // bounciness 0.1 × 1.15 = 0.115, damping 0.5 × 1.1 = 0.55, frequency 4 × 1.1 = 4.4;
        // further down, torque 1680 is 1200 × 1.4 and top speed 38.4 is 32 × 1.2.
        Assert.Equal(1.32, body.mass, 4);
        Assert.Equal(-0.1, body.centerOfMass.y, 4);
        PhysicsMaterial2D tyre = Get<Collider2D>(string.Format(Car, 1) + "/Drive_Wheel").sharedMaterial;
        Assert.Equal(1.95, tyre.friction, 4);
        Assert.Equal(0.115, tyre.bounciness, 4);
        WheelJoint2D[] joints = Find(Body(1)).GetComponents<WheelJoint2D>();
        Assert.All(joints, j => Assert.Equal(0.55, j.suspension.dampingRatio, 4));
        Assert.All(joints, j => Assert.Equal(4.4, j.suspension.frequency, 4));
        Assert.Equal(130f, Get<Slider>("Canvas/DitanceSlider").maxValue);

        Wheels("OnTriggerStay2D", 1, 3);
        Wait(3);
        // The time label shows whole seconds: 3 after Wait(3).
        Assert.Equal("3秒", Text("Canvas/txt_GameTime"));
        Assert.Equal("32", Text("Canvas/FuelTXT")); // 35 s of fuel, 3 gone
        // The slider's maximum is the upgraded tank of 35, not the row's 32.
        Assert.Equal(35f, Get<Slider>("Canvas/FuelSlider").maxValue);

        // Gas and brake turn the wheels' motors at top speed (38.4 km/h) with the engine's power.
        CarInput input = Get<CarInput>("Canvas");
        // The pedals are pressed through CarInput on the Canvas, and the motors are read after a
        // short wait.
        input.Gas();
        Wait(0.03f);
        Assert.All(joints, j => Assert.True(j.useMotor));
        // 38.4 / 3.6 turns km/h into m/s; gas gives this speed negative and brake gives it
        // positive.
        Assert.All(joints, j => Assert.Equal(-38.4 / 3.6 / 0.5 * 57.3, j.motor.motorSpeed, 1));
        Assert.All(joints, j => Assert.Equal(1680, j.motor.maxMotorTorque, 2));
        // Gas with the wheels on the ground does not spin the body; only in the air does gas turn
        // it, as checked further down.
        Assert.Equal(0f, body.angularVelocity);
        input.ReleaseGas();
        input.Brake();
        Wait(0.03f);
        Assert.All(joints, j => Assert.Equal(38.4 / 3.6 / 0.5 * 57.3, j.motor.motorSpeed, 1));
        input.ReleaseBrake();
        Wait(0.03f);
        // With neither pedal held, the motors are off.
        Assert.All(joints, j => Assert.False(j.useMotor));
        LevelCanvas canvas = Get<LevelCanvas>("Canvas");
        canvas.AddSpeedOn();
        Wait(0.1f);
        canvas.AddSpeedOff();
        // After the 0.1 s boost the x velocity is 3 × 3.6 / 1.32 / 30, with 3 the row's boost and
        // 1.32 the mass checked above.
        Assert.Equal(3 * 3.6 / 1.32 / 30, body.velocity.x, 4);

        // In the air, gas lifts the nose; landing after a whole second pays 25 coins.
        Wheels("OnTriggerExit2D", 1, 3);
        canvas.Gas();
        // 1.1 s in the air is just over the one second the jump award needs (see JumpAward).
        Wait(1.1f);
        canvas.ReleaseGas();
        Assert.True(body.angularVelocity > 0);
        Wheels("OnTriggerStay2D", 1, 3);
        Wait(0.03f);
        // The 100 coins set at boot plus 25 for the jump.
        Assert.Equal(125, Saver.GetGolds());
        Assert.Equal("125", Text("Canvas/CoinTXT"));
        Assert.Equal("+ 25", Text("Canvas/AwardNumTXT"));
        Assert.True(Shown("Canvas/coinAwardedBox"));

        // The camera keeps the car 30% from the left; the backgrounds scroll while it moves right;
        // the distance slider keeps the furthest x.
        Transform car = Find(Body(1)).transform;
        float far = Find("Canvas/bg10").transform.localPosition.x, near = Find("Canvas/bg20").transform.localPosition.x;
        for (int x = 4; x <= 40; x += 4)
        {
            // The car is moved directly, 4 units at a time up to 40, with a short wait at each
            // step so the camera and backgrounds can follow.
            car.position = new Vector3(x, 0, 0);
            Wait(0.03f);
        }
        Assert.Equal(0.3, Get<Camera>("Camera").WorldToViewportPoint(car.position).x, 3);
        Assert.True(Find("Canvas/bg10").transform.localPosition.x < far);
        Assert.True(Find("Canvas/bg20").transform.localPosition.x < near);
        car.position = new Vector3(10, 0, 0);
        Wait(0.1f);
        Assert.Equal(40f, Get<Slider>("Canvas/DitanceSlider").value);
    }

    [Fact]
    public void J19_Win_SavesProgressStarsDiamondsRecordCoinsThenRetryAndExit()
    {
        StartLevel(0, () =>
        {
            Saver.SetGolds(100);
            Saver.SetDiams(10);
        });
        // Grounded for 0.5 s, then 1.1 s in the air, then landing: a jump worth 25 coins.
        Wheels("OnTriggerStay2D");
        Wait(0.5f);
        Wheels("OnTriggerExit2D");
        Wait(1.1f);
        Wheels("OnTriggerStay2D"); // a jump: 25 coins won
        Wait(0.1f);

        // The Body receives the track's WinTrigger collider, as crossing the finish would deliver
        // it.
        Find(Body()).SendMessage("OnTriggerEnter2D", Get<Collider2D>(string.Format(Track, 0) + "/WinTrigger"));
        Wait(2);

        Assert.True(Shown("Canvas/Win_Menu"));
        Assert.Equal(0f, Time.timeScale);
        // On a fresh save, winning level 0 leaves level and map progress at 0. Achievement 0
        // becomes level + 1 = 1, and achievement 2 becomes map progress + 1 = 1, the same rules
        // the EndLevel test checks.
        Assert.Equal(0, Saver.GetLevelProgress());
        Assert.Equal(0, Saver.GetMapProgress());
        Assert.Equal(1, Saver.GetAchieveProgress(0));
        Assert.Equal(1, Saver.GetAchieveProgress(2));
        // 1 s against 40/30/20: three stars, the level's 20 diamonds, a first record.
        Assert.Equal(3, Enumerable.Range(0, 3).Count(i => Shown("Canvas/Win_Menu/cups" + i)));
        Assert.Equal(3, Saver.GetPassStar(0));
        Assert.Equal(3, Saver.GetPassAllStar());
        Assert.Equal("20", Text("Canvas/Win_Menu/txt_diansNum"));
        // 10 diamonds from boot plus the level's 20.
        Assert.Equal(30, Saver.GetDiams());
        Assert.Equal(1, Saver.GetRecord(0));
        Assert.True(Shown("Canvas/Win_Menu/newRecord"));
        Assert.Equal("25", Text("Canvas/Win_Menu/txt_goidsNum"));
        // Achievement 5 adds up the coins won in levels: 25 now, and still 25 after the second win
        // below, which pays 0.
        Assert.Equal(25, Saver.GetAchieveProgress(5));
        Assert.True(Shown("Canvas/Win_Menu/btn_Exit"));

        Get<UIWin>("Canvas/Win_Menu").Retry();
        Wait(0.2f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Shown("Canvas/Win_Menu"));
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Scenes.Find(Body()));

        // Won again with no coins picked up: none won.
        Find(Body()).SendMessage("OnTriggerEnter2D", Get<Collider2D>(string.Format(Track, 0) + "/WinTrigger"));
        Wait(2);
        Assert.Equal("0", Text("Canvas/Win_Menu/txt_goidsNum"));
        Assert.Equal(25, Saver.GetAchieveProgress(5));
        Get<UIWin>("Canvas/Win_Menu").Exit();
        Wait(0.2f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("MenuTools/Upgrade")); // BackScene "Upgrade": car 0 not fully upgraded
    }

    [Fact]
    public void J20_LoseAndRevive_PanelShortTipAdReviveSecondDeathLostRetryGiveUpExit()
    {
        StartLevel(0, () => Saver.SetDiams(5));
        HeadOnGround();
        Wait(1.7f);
        Assert.True(Shown("Canvas/resurgencePlane"));
        Assert.Equal(0f, Time.timeScale);

        LevelCanvas canvas = Get<LevelCanvas>("Canvas");
        // 5 diamonds are fewer than the 10 a revive costs (the fuel test revives with exactly 10),
        // so a tip appears and nothing is spent.
        canvas.DiamsResurgence();
        Wait(0.2f);
        Assert.Equal("钻石不足！", Text("Canvas/resurgencePlane/GetResAnim(Clone)/txt_Tips"));
        Assert.Equal(5, Saver.GetDiams());
        Assert.True(Shown("Canvas/resurgencePlane"));

        SDKInteractive sdk = Get<SDKInteractive>("SDKInteractive");
        // HasVideo reports a ready video, which shows ResurgencePrice; the revive happens only
        // once VideoBack answers after FreeResurgence.
        sdk.HasVideo("free");
        Assert.True(Shown("Canvas/ResurgencePrice"));
        canvas.FreeResurgence();
        sdk.VideoBack("free");
        Wait(0.1f);
        Assert.False(Shown("Canvas/resurgencePlane"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(8f, Find("Canvas/StartPoint").transform.position.y); // dropped in above the wreck
        // The revive refills the tank, as it does in the fuel test.
        Assert.Equal("33", Text("Canvas/FuelTXT"));

        HeadOnGround(); // the revived car: no second revive
        Wait(1.7f);
        Assert.False(Shown("Canvas/resurgencePlane"));
        Assert.True(Shown("Canvas/Lost_Menu"));
        Assert.Equal(0f, Time.timeScale);
        // Car 0 is not fully upgraded on this save, so a failure sends the menu back to Upgrade,
        // as the EndLevel test shows for flag 0.
        Assert.Equal("Upgrade", PlayerPrefs.GetString("BackScene"));

        Get<UILost>("Canvas/Lost_Menu").Retry();
        Wait(0.2f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Shown("Canvas/Lost_Menu"));
        Assert.Equal(1f, Time.timeScale);

        // A retried level allows a revive again: the panel opens, and WaiveResurgence declines it
        // and goes to the lost menu.
        HeadOnGround();
        Wait(1.7f);
        Get<LevelCanvas>("Canvas").WaiveResurgence();
        Wait(0.1f);
        Assert.False(Shown("Canvas/resurgencePlane"));
        Assert.True(Shown("Canvas/Lost_Menu"));
        Get<UILost>("Canvas/Lost_Menu").Exit();
        Wait(0.2f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("MenuTools/Upgrade"));
    }

    [Fact]
    public void J21_LevelObjects_RoadblockSpeedUpGroundShakeStartPointFade()
    {
        StartLevel(0, () => Saver.SetCurrentShowCar(2));
        // Registered with MVC, so the test can read which events go out.
        EventLog log = new GameObject("log").AddComponent<EventLog>();
        MVC.RegisterView(log);

        // Roadblock (and a second one placed on the track): the ground leaves it; gone 0.1 s after a wheel or the player hits it.
        string block = string.Format(Track, 0) + "/Roadblock";
        // A second Roadblock, put under the same track so its path is the original's plus (Clone).
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(Find(block));
        copy.transform.SetParent(Find(string.Format(Track, 0)).transform);
        Find(block).SendMessage("OnCollisionEnter2D", new Collision2D(Find(Ground())));
        Wait(0.2f);
        Assert.NotNull(Scenes.Find(block));
        // A wheel hits the original and the Body hits the copy; both are gone 0.2 s later.
        Find(block).SendMessage("OnCollisionEnter2D", new Collision2D(Find(string.Format(Car, 2) + "/Wheel_1")));
        copy.SendMessage("OnCollisionEnter2D", new Collision2D(Find(Body(2))));
        Wait(0.2f);
        Assert.Null(Scenes.Find(block));
        Assert.Null(Scenes.Find(block + "(Clone)"));

        // SpeedUpTrigger: the player takes it and E_SpeedUp goes out.
        string speedUp = string.Format(Track, 0) + "/SpeedUpTrigger";
        Find(speedUp).SendMessage("OnCollisionEnter2D", new Collision2D(Find(Ground())));
        Wait(0.1f);
        Assert.NotNull(Scenes.Find(speedUp));
        Assert.Empty(log.Events);
        Find(speedUp).SendMessage("OnCollisionEnter2D", new Collision2D(Find(Body(2))));
        Wait(0.1f);
        Assert.Null(Scenes.Find(speedUp));
        Assert.Equal(new[] { Consts.E_SpeedUp }, log.Events);

        // GroundCollision: which parts touch, by name.
        GroundCollision ground = Get<GroundCollision>(Ground());
        // GroundCollision tells parts apart by object name. Drive_Wheel sets WheelLIsGrounded,
        // Wheel_1 sets WheelRIsGrounded and an object named Collider sets CarIsGrounded. Each exit
        // clears only its own flag.
        GameObject hull = new GameObject("Collider");
        hull.AddComponent<Collider2D>();
        Find(Ground()).SendMessage("OnTriggerStay2D", Get<Collider2D>(string.Format(Car, 2) + "/Drive_Wheel"));
        Assert.True(ground.WheelLIsGrounded && !ground.WheelRIsGrounded && !ground.CarIsGrounded);
        Find(Ground()).SendMessage("OnTriggerStay2D", Get<Collider2D>(string.Format(Car, 2) + "/Wheel_1"));
        Find(Ground()).SendMessage("OnTriggerStay2D", hull.GetComponent<Collider2D>());
        Assert.True(ground.WheelLIsGrounded && ground.WheelRIsGrounded && ground.CarIsGrounded);
        Find(Ground()).SendMessage("OnTriggerExit2D", Get<Collider2D>(string.Format(Car, 2) + "/Drive_Wheel"));
        Find(Ground()).SendMessage("OnTriggerExit2D", hull.GetComponent<Collider2D>());
        Assert.True(!ground.WheelLIsGrounded && ground.WheelRIsGrounded && !ground.CarIsGrounded);

        // Objects a level designer places: a shaking prop, a start point, a fading image.
        GameObject prop = new GameObject("Prop");
        prop.transform.position = new Vector3(1, 2, 0);
        prop.AddComponent<Shake>();
        GameObject point = new GameObject("Point");
        point.transform.position = new Vector3(5, 3, 0);
        // Given the three car prefabs, with car 2 shown (set at boot), StartPoint spawns Car2 as a
        // root at the point's position.
        point.AddComponent<StartPoint>().cars = Enumerable.Range(0, 3).Select(i => (GameObject)Resources.Load("Prefabs/Car/Car" + i)).ToArray();
        GameObject fade = new GameObject("Fade");
        fade.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        fade.AddComponent<Fade>().speed = 3;
        Wait(2);
        // Time since the objects were made: the prop has moved at 2 s, is back in place at 6 s and
        // 9 s, and has moved again at 11 s.
        Assert.NotEqual(new Vector3(1, 2, 0), prop.transform.position);
        GameObject spawned = Engine.Roots.Single(r => r.name == "Car2(Clone)");
        Assert.Equal(new Vector3(5, 3, 0), spawned.transform.position);
        Wait(4);
        Assert.Equal(new Vector3(1, 2, 0), prop.transform.position);
        Wait(3);
        Assert.Equal(new Vector3(1, 2, 0), prop.transform.position);
        Wait(2);
        Assert.NotEqual(new Vector3(1, 2, 0), prop.transform.position); // the next shake, 10 s after the first
        // Fade: a third of a second each way at speed 3, so a second reaches both ends.
        float[] alphas = Enumerable.Range(0, 30).Select(i => { Wait(1f / 30); return fade.GetComponent<Image>().color.a; }).ToArray();
        Assert.Equal((0f, 1f), (alphas.Min(), alphas.Max()));
    }

    [Fact]
    public void EndLevel_ProgressOnlyForwardMapEndsGoToMapElseBackSceneByCarLvFull()
    {
        // Progress 5 and car 2 selected, so only CarLvFull2 counts; End sets that flag on each
        // call.
        Boot(false, () =>
        {
            Saver.SetLevelProgress(5);
            Saver.SetSelect("CarSelect", 2);
            PlayerPrefs.SetInt("CarLvFull0", 3); // another car's: no effect
        });
        GameModel game = Model;
        // Plays one level through GameModel directly. It sets the car's full-upgrade flag and
        // resets BackScene so each result is freshly written. It then starts and ends the level
        // and checks the playing and success flags.
        void End(int level, bool success, int carLvFull)
        {
            PlayerPrefs.SetInt("CarLvFull2", carLvFull);
            PlayerPrefs.SetString("BackScene", "0"); // as the menu leaves it
            game.StartLevel(level);
            game.IsPlaying = true;
            game.EndLevel(success);
            Assert.False(game.IsPlaying);
            Assert.Equal(success, game.IsSuccess);
        }

        End(3, true, 0); // a replay: progress stays
        Assert.Equal(5, Saver.GetLevelProgress());
        Assert.Equal("Upgrade", PlayerPrefs.GetString("BackScene"));
        // Another replay: with the car fully upgraded (3), BackScene is Level instead of Upgrade.
        End(4, true, 3);
        Assert.Equal(5, game.LevelProgress);
        Assert.Equal("Level", PlayerPrefs.GetString("BackScene"));

        // Level 6 is past progress 5, so progress moves to 6 and achievement 0 to 6 + 1 = 7.
        End(6, true, 0);
        Assert.Equal(6, Saver.GetLevelProgress());
        Assert.Equal(7, Saver.GetAchieveProgress(0));
        Assert.Equal("Upgrade", PlayerPrefs.GetString("BackScene"));
        End(7, true, 3);
        Assert.Equal(7, game.LevelProgress);
        Assert.Equal("Level", PlayerPrefs.GetString("BackScene"));

        // At the last level of each map, progress jumps to that level even from 7. Map progress is
        // (last + 1) / 12, so 11 gives 1 and 59 gives 5, achievement 2 is one more, and BackScene
        // is Map even with the flag at 0.
        foreach (int last in new[] { 11, 23, 35, 47, 59 })
        {
            End(last, true, 0);
            Assert.Equal(last, Saver.GetLevelProgress());
            Assert.Equal((last + 1) / 12, Saver.GetMapProgress());
            Assert.Equal((last + 1) / 12 + 1, Saver.GetAchieveProgress(2));
            Assert.Equal("Map", PlayerPrefs.GetString("BackScene"));
        }

        // A failure never moves progress (it stays 59) and picks Upgrade or Car by the same flag.
        End(20, false, 0);
        Assert.Equal("Upgrade", PlayerPrefs.GetString("BackScene"));
        End(20, false, 3);
        Assert.Equal("Car", PlayerPrefs.GetString("BackScene"));
        Assert.Equal(59, Saver.GetLevelProgress());
    }

    [Fact]
    public void UIWin_StarsByTimeDiamondsOnlyForNewStarsRecordOnlyFirstOrFaster()
    {
        StartLevel(0, () => Saver.SetDiams(0));
        // Level 1: one star 40 s, two 30 s, three 20 s, 20 diamonds.
        var cases = new[]
        {
            // old stars, old record, time -> stars, diamonds, record, new record shown
            (0, 0, 41, 0, 0, 41, true),
            (0, 0, 40, 1, 5, 40, true),
            (0, 50, 30, 2, 10, 30, true),
            (0, 0, 20, 3, 20, 20, true),
            (1, 25, 30, 2, 5, 25, false),
            (1, 10, 20, 3, 15, 10, false),
            (2, 20, 20, 3, 10, 20, false),
            (3, 30, 25, 2, 0, 25, true),
        };
        // Each case sets the old stars, the star total and the old record, sets GameTime directly
        // and ends the level as won; Retry at the end reloads the level for the next case.
        foreach (var (oldStars, oldRecord, time, stars, diams, record, newRecord) in cases)
        {
            Saver.SetPassStar(0, oldStars);
            Saver.SetPassAllStar(oldStars);
            Saver.SetRecord(0, oldRecord);
            int before = Saver.GetDiams();
            Model.GameTime = time;
            MVC.SendEvent(Consts.E_EndLevel, new LevelEndArgs { IsSuccess = true });
            Wait(2);

            string c = "case " + time + "s from " + oldStars;
            Assert.True(stars == Enumerable.Range(0, 3).Count(i => Shown("Canvas/Win_Menu/cups" + i)), c);
            Assert.True(Math.Max(oldStars, stars) == Saver.GetPassStar(0), c);
            Assert.True(Math.Max(oldStars, stars) == Saver.GetPassAllStar(), c);
            // Diamonds pay only for stars beyond the old count, worth 5, 10 and 20 for one, two
            // and three stars. So going from 1 to 3 stars pays 20 − 5 = 15, and 3 down to 2 pays
            // 0.
            Assert.True(diams == Saver.GetDiams() - before, c);
            Assert.True((diams > 0) == Shown("Canvas/Win_Menu/txt_diansNum"), c);
            // The record is written when there was none (0) or the new time is lower. A tie of 20
            // against 20 keeps it and shows no new record, and 41 s, with no star, still sets 41
            // on an empty record.
            Assert.True(record == Saver.GetRecord(0), c);
            Assert.True(newRecord == Shown("Canvas/Win_Menu/newRecord"), c);

            Get<UIWin>("Canvas/Win_Menu").Retry();
            Wait(0.2f);
        }
    }

    [Fact]
    public void Fuel_SliderBeforeDecrementLowIconAtFiveOutOfFuelRevivesOnceThenLost()
    {
        StartLevel(0, () =>
        {
            Saver.SetFuelLv(0, 0); // 30 s of fuel
            Saver.SetDiams(10);
        });
        Slider slider = Get<Slider>("Canvas/FuelSlider");
        Wait(1);
        // After one second the slider still shows the full 30 while the text shows 29, so the
        // slider is set before each decrement.
        Assert.Equal(30f, slider.value);
        Assert.Equal("29", Text("Canvas/FuelTXT"));
        Wait(23);
        Assert.Equal("6", Text("Canvas/FuelTXT"));
        Assert.False(Shown("Canvas/img_FuelLow"));
        Wait(1);
        // The low-fuel icon appears when the count reaches 5, not at 6.
        Assert.Equal("5", Text("Canvas/FuelTXT"));
        Assert.True(Shown("Canvas/img_FuelLow"));
        Wait(0.5f);
        Assert.NotEqual(Vector3.zero, Find("Canvas/img_FuelLow").transform.position); // it shakes
        Wait(4.5f);
        // At 0 the icon stays and no revive is offered yet; within the next 1.2 s the icon goes
        // and the panel opens.
        Assert.Equal("0", Text("Canvas/FuelTXT"));
        Assert.True(Shown("Canvas/img_FuelLow"));
        Assert.False(Shown("Canvas/resurgencePlane"));
        Wait(1.2f);
        Assert.False(Shown("Canvas/img_FuelLow"));
        Assert.True(Shown("Canvas/resurgencePlane"));
        Assert.Equal(0f, Time.timeScale);

        // Exactly 10 diamonds revive with a full tank; the next empty tank ends the level.
        Get<LevelCanvas>("Canvas").DiamsResurgence();
        Wait(0.1f);
        // 10 − 10 = 0: the revive costs exactly the 10 held.
        Assert.Equal(0, Saver.GetDiams());
        Assert.Equal("0", Text("Canvas/DistanceTXT"));
        Assert.False(Shown("Canvas/resurgencePlane"));
        Assert.Equal("30", Text("Canvas/FuelTXT"));
        Assert.Equal(30f, slider.value);
        // 32 s outlast the refilled 30 s tank; with the revive used up, the empty tank goes
        // straight to the lost menu.
        Wait(32);
        Assert.False(Shown("Canvas/resurgencePlane"));
        Assert.True(Shown("Canvas/Lost_Menu"));
        Assert.False(Model.IsSuccess);
    }

    [Fact]
    public void JumpAward_NothingUnderOneSecond25ASecondDoubledFromThree()
    {
        StartLevel(0, () => Saver.SetGolds(0));
        Wheels("OnTriggerStay2D");
        Wait(0.1f);
        var jumps = new[]
        {
            // seconds in the air -> coins, award text
            (0.9f, 0, ""),
            (1.1f, 25, "飞跃奖励"),
            (2.9f, 50, "飞跃奖励"),
            (3.1f, 150, "大飞跃奖励"),
            (4.1f, 200, "大飞跃奖励"),
        };
        // Each jump leaves the ground, waits, lands, then waits briefly for the award. Coins are
        // whole seconds × 25, doubled from 3 s: 1.1 gives 25, 2.9 gives 2 × 25 = 50, 3.1 gives 3 ×
        // 25 × 2 = 150 and 4.1 gives 200, while 0.9 gives nothing.
        foreach (var (seconds, coins, info) in jumps)
        {
            int before = Saver.GetGolds();
            Wheels("OnTriggerExit2D");
            Wait(seconds);
            Wheels("OnTriggerStay2D");
            Wait(0.03f);
            Assert.True(coins == Saver.GetGolds() - before, seconds + " s");
            // Jumps under 3 s and from 3 s show different award texts, and the 0.9 s jump leaves
            // the text empty.
            Assert.Equal(info, Text("Canvas/AwardInfoTXT"));
            Assert.Equal(coins > 0 ? "+ " + coins : "", Text("Canvas/AwardNumTXT"));
        }
    }

    /// <summary>Records the events it is told to watch (E_SpeedUp has no listener in the game).</summary>
    private class EventLog : View
    {
        public readonly List<string> Events = new List<string>();

        public override string Name
        {
            get { return "V_TestEventLog"; }
        }

        public override void RegisterEvents()
        {
            AttentionEvents.Add(Consts.E_SpeedUp);
        }

        public override void HandleEvent(string eventName, object data)
        {
            // Every event heard is kept in order, so J21 can compare the whole list.
            Events.Add(eventName);
        }
    }
}
