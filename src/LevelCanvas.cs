/*
 * Runs the in-level screen. On entering scene 3 it builds the terrain and the upgraded car, then
 * runs one-second coroutines for elapsed time and fuel while GameModel.IsPlaying is true. Update
 * moves the distance slider to the furthest x the car reaches, and UI buttons pass gas, brake and
 * boost to the car controller. Running out of fuel or an E_GameLost event opens a revive panel
 * once, paused with timeScale 0; reviving for diamonds or after an ad respawns the car above its
 * last position, while a second loss or a waived revive sends E_EndLevel as a failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class LevelCanvas : View
{
    public Text DistanceTXT;
	public Text CoinTXT;
    public Text FuelTXT;
    public Text AwardInfoTXT;
    public Text AwardNumTXT;
    public GameObject coinAwardedBox;
    public Slider FuelSlider; //燃料滑动条
    public Slider DitanceSlider; //距离滑动条

    public Text txt_GameTime;

    /// <summary>
    /// Whole seconds since play started; each tick copies it into GameModel.GameTime.
    /// </summary>
    private int gameTime;
    private Transform player;
    /// <summary>
    /// Fuel left, in seconds; AddFuel refills it and each FuelStarts tick lowers it by one.
    /// </summary>
    private float FuelTime;
    private int Golds;
    /// <summary>
    /// Furthest x position reached so far, so the distance slider never moves back.
    /// </summary>
    private float DistanceTemp;
    [HideInInspector]
    public bool isWin;
    [HideInInspector]
    public bool fuelFinished;

    public Image img_FuelLow;


    public Transform TerrainLevelGird;

    private GameModel GameModel;
    public GameObject cloud;
    public GameObject skybox;
    public GameObject[] bg1;
    public GameObject[] bg2;

    //以下关于重生
    public GameObject guide;
    /// <summary>
    /// Resurgence clears this. While it is true the next death offers the revive panel; after that
    /// a death ends the level.
    /// </summary>
    private bool IsFirstResurgence = true; //玩家是否第一次重生
    public GameObject resurgencePlane;
    /// <summary>
    /// The ad availability events set this to Video or Interstitial, and FreeResurgence reads it.
    /// </summary>
    private string AdsType = string.Empty;
    private GameObject CarPrefabs;
    public Transform StartPoint;
    private NewCarController carController;

    public GameObject Face;
    public GameObject facePlane;
    public GameObject ResurgencePrice;
    public Transform AinmGrid;
    public ParticleSystem particle1;
    public ParticleSystem particle2;
    public ParticleSystem particle3;
    private bool isPlayAnim;
    /// <summary>
    /// Real-time stamp of the last particle step, used because game time may be paused.
    /// </summary>
    private float lastTime;
    public GameObject parUIRibbon;

    public override string Name
    {
        get { return "V_GameManader"; }
    }

    void Awake()
    {
        GameModel = GetModel<GameModel>();
        // Map art is chosen by PlayLevelIndex / 12, so level 25 loads the index 2 sprites; map 2
        // then has its cloud sprite cleared.
        cloud.GetComponent<SpriteRenderer>().sprite = Resources.Load("Res/Map/Cloud/cloud" + GameModel.PlayLevelIndex / 12, typeof(Sprite)) as Sprite;
        if(GameModel.PlayLevelIndex / 12 == 2)
        {
            cloud.GetComponent<SpriteRenderer>().sprite = null;
        }
        skybox.GetComponent<SpriteRenderer>().sprite = Resources.Load("Res/Map/SkyBox/Texture/skyBox" + GameModel.PlayLevelIndex / 12, typeof(Sprite)) as Sprite;
        bg1[0].GetComponent<SpriteRenderer>().sprite = Resources.Load("Res/Map/MapBg/Bg1_Map" + GameModel.PlayLevelIndex / 12, typeof(Sprite)) as Sprite;
        bg1[1].GetComponent<SpriteRenderer>().sprite = Resources.Load("Res/Map/MapBg/Bg2_Map" + GameModel.PlayLevelIndex / 12, typeof(Sprite)) as Sprite;
        bg2[0].GetComponent<SpriteRenderer>().sprite = Resources.Load("Res/Map/MapBg/mid1_Map" + GameModel.PlayLevelIndex / 12, typeof(Sprite)) as Sprite;
        bg2[1].GetComponent<SpriteRenderer>().sprite = Resources.Load("Res/Map/MapBg/mid2_Map" + GameModel.PlayLevelIndex / 12, typeof(Sprite)) as Sprite;
        // Fuel is filled here so the slider and text are set before the first tick.
        AddFuel(); //给与燃料
    }

    private void SpawnCar()
    {
        resurgencePlane.SetActive(false);
        int pickedTruckIndex = Saver.GetSelect("CarSelect");
        int enginelevel = Saver.GetEngineLv(pickedTruckIndex);
        int fuelLevel = Saver.GetFuelLv(pickedTruckIndex);
        int suspensionLevel = Saver.GetSuspensionLv(pickedTruckIndex);
        int wheelLevel = Saver.GetWheelLv(pickedTruckIndex);

        // CarInfo is looked up one slot past the car index, here and in AddFuel.
        float defaultCarMass = Game.Instance.StaticData.CarInfo[pickedTruckIndex + 1].carMass;
        float defaultWheelFriction = Game.Instance.StaticData.CarInfo[pickedTruckIndex + 1].wheelFriction;
        float defaultWheelBounciness = Game.Instance.StaticData.CarInfo[pickedTruckIndex + 1].wheelBounciness;
        float defaultMotorPower = Game.Instance.StaticData.CarInfo[pickedTruckIndex+ 1].motorPower;
        float defaultMaxSpeed = Game.Instance.StaticData.CarInfo[pickedTruckIndex + 1].maxSpeed;
        float defaultSpeedUp = Game.Instance.StaticData.CarInfo[pickedTruckIndex + 1].speedUp;
        float defaultRotateForce = Game.Instance.StaticData.CarInfo[pickedTruckIndex + 1].rotateForce;
        float defaultDampingRatio = Game.Instance.StaticData.CarInfo[pickedTruckIndex + 1].dampingRatio;
        float defaultFrequency = Game.Instance.StaticData.CarInfo[pickedTruckIndex + 1].frequency;

        CarPrefabs = Instantiate(Resources.Load("Prefabs/Car/Car" + pickedTruckIndex)) as GameObject;

        CarInfoArgs cia = new CarInfoArgs();
        // Each stat starts from the table default and is scaled by Saver.UpgradeFormula with the
        // level of its part: engine for mass, power, top speed and boost, wheels for friction and
        // bounce, suspension for the rest.
        cia.carMass = Saver.UpgradeFormula(defaultCarMass, enginelevel, Consts.massParam);
        cia.wheelFriction = Saver.UpgradeFormula(defaultWheelFriction, wheelLevel, Consts.wheelFrictionParam);
        cia.wheelBounciness = Saver.UpgradeFormula(defaultWheelBounciness, wheelLevel, Consts.wheelBouncinessParam);
        cia.motorPower = Saver.UpgradeFormula(defaultMotorPower, enginelevel, Consts.motorPowerParam);
        cia.maxSpeed = Saver.UpgradeFormula(defaultMaxSpeed, enginelevel, Consts.maxSpeedParam);
        cia.speedUp = Saver.UpgradeFormula(defaultSpeedUp, enginelevel, Consts.speedUpParam);
        cia.rotateForce = Saver.UpgradeFormula(defaultRotateForce, suspensionLevel, Consts.rotateForceParam);
        cia.dampingRatio = Saver.UpgradeFormula(defaultDampingRatio, suspensionLevel, Consts.dampingRatioParam);
        cia.frequency = Saver.UpgradeFormula(defaultFrequency, suspensionLevel, Consts.frequencyParam);
        // The center of mass value is the upgrade parameter times the suspension level, so level 0
        // gives 0.
        cia.centerOfMass = Game.Instance.StaticData.UpgradeInfo[Consts.centerOfMassParam].parameter * suspensionLevel;

        CarPrefabs.GetComponentInChildren<NewCarController>().Init(cia);
        CarPrefabs.transform.SetParent(StartPoint);
        CarPrefabs.transform.localPosition = Vector2.zero;
        // The player transform and the controller are on the prefab's first child, not its root;
        // the root is what Resurgence destroys.
        player = CarPrefabs.transform.GetChild(0);
        carController = CarPrefabs.transform.GetChild(0).GetComponent<NewCarController>();
        // The whole car object is sent so listeners can follow it.
        SendEvent("E_GetTargetPos", CarPrefabs);
    }

    private void SpawnLevel()
    {
        // Terrain prefabs are named by the raw level index, unlike the art in Awake, which uses
        // the map index.
        GameObject terrain = Instantiate(Resources.Load("Prefabs/TerrainLevel/TerrainLevel" + GameModel.PlayLevelIndex, typeof(GameObject))) as GameObject;
        terrain.transform.SetParent(TerrainLevelGird);
        terrain.transform.localPosition = Vector3.zero;
        terrain.transform.localScale = Vector3.one;
    }

    void Start()
    {
        Game.Instance.Sound.PlayMusic("bg_music2");
        Golds = Saver.GetGolds();
        CoinTXT.text = Golds.ToString();
		// DistanceTXT holds the diamond count, and DiamsResurgence updates it the same way.
		DistanceTXT.text = Saver.GetDiams ().ToString ();
        // Starting point for the real-time particle step in Update.
        lastTime = Time.realtimeSinceStartup;
    }

    public void OnClickGuide()
    {
        // Starts play after the first-run guide, with the same steps E_EnterScene takes when the
        // guide is skipped.
        GameModel.IsPlaying = true;
        guide.SetActive(false);
        StartCoroutine(TimeStarts());
        StartCoroutine(FuelStarts());
    }

    public void Pausing()
    {
        SendEvent("E_Pause", "Level");
    }

    public void Gas()
    {
        // The input handlers need carController, which exists only after SpawnCar.
        carController.IsGasDownOn();

    }

    public void Brake()
    {
        carController.IsBrakeDownOn();

    }

    public void ReleaseGas()
    {
        carController.IsGasDownOff();

    }

    public void ReleaseBrake()
    {
        carController.IsBrakeDownOff();
    }

    public void AddSpeedOn()
    {
        carController.IsSpeedUpOn();
    }

    public void AddSpeedOff()
    {
        carController.IsSpeedUpOff();
    }

    /// <summary>
    /// 钻石重生
    /// </summary>
    public void DiamsResurgence()
    {
        // A revive costs 10 diamonds, and the new balance is saved before the car respawns.
        if (Saver.GetDiams() >= 10)
        {
            Saver.SetDiams(Saver.GetDiams() - 10);
            DistanceTXT.text = Saver.GetDiams().ToString();
            Resurgence();
        }
        else
        {
            // The tip waits in real time because the revive panel sets timeScale to 0, which would
            // stall WaitForSeconds.
            StartCoroutine(HideLabel(0.06f));
        }
    }

    /// <summary>
    /// 广告重生
    /// </summary>
    public void FreeResurgence()
    {
        Debug.Log("-----------------on click FreeResurgence");
        // A video revive completes later through S_VideoBack with the free tag; the interstitial
        // path grants nothing itself and only shows a tip.
        if (AdsType == "Video")
        {
            Saver.ShowVideo("free");
        }
        else
        {
            Saver.ShowInterstitial("free");
            GameObject tips = Instantiate(Resources.Load("Prefabs/Animation/GetResAnim")) as GameObject;
            GetResAnimArgs gr = new GetResAnimArgs();
            gr.tipsInfo = "点击广告才能获得奖励哦";
            tips.GetComponent<GetResAnim>().Init(gr);
            tips.transform.SetParent(gameObject.transform);
            tips.transform.localPosition = new Vector3(0, 50, 0);
            tips.transform.localScale = Vector3.one;
            Destroy(tips, 2f);
        }
    }

    IEnumerator FuelStarts()
    {
        while (GameModel.IsPlaying)
        {
            yield return new WaitForSeconds(1f);
            // The slider takes the value before the decrement, so it trails the text by one
            // second: at 20 the slider shows 20 and the text 19.
            FuelSlider.value = FuelTime;
            FuelTime--;
            // The low-fuel icon shows from 5 down to 0; below 0 it is hidden and the out-of-fuel
            // check starts.
            if (FuelTime >= 0f)
            {
                FuelTXT.text = Mathf.Floor(FuelTime).ToString();
                if (FuelTime <= 5f)
                {
                    img_FuelLow.gameObject.SetActive(true);
                }
                else
                {
                    img_FuelLow.gameObject.SetActive(false);
                }
            }
            else
            {
                img_FuelLow.gameObject.SetActive(false);
                fuelFinished = true;
                StartFuelFinish();
            }
        }
    }

    /// <summary>
    /// 计算游戏时间
    /// </summary>
    IEnumerator TimeStarts()
    {
        // Loops only while playing, so when EndLevel clears IsPlaying this loop and the fuel loop
        // stop after their current wait.
        while (GameModel.IsPlaying)
        {
            yield return new WaitForSeconds(1f);
            gameTime++;
            txt_GameTime.text = gameTime + "秒";
            GameModel.GameTime = gameTime;
        }
    }

    void Update()
    {
        if (GameModel.IsPlaying)
        {
            // Only forward progress counts; rolling back leaves the slider where it was.
            if (player.position.x >= DistanceTemp) //玩家现在的位置大于之前的距离
            {
                DistanceTemp = player.position.x;
                DitanceSlider.value = player.position.x;
            }
        }
        if(isPlayAnim)
        {
            // Particles are stepped by hand with real elapsed time, so they still advance while
            // timeScale is 0.
            float deltaTime = Time.realtimeSinceStartup - lastTime;
            particle1.Simulate(deltaTime, true, false);
            particle2.Simulate(deltaTime, true, false);
            particle3.Simulate(deltaTime, true, false);
            lastTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// 计算奖励
    /// </summary>
    /// <param name="value">Value.</param>
    public void AddCoin(int value)
    {
        Game.Instance.Sound.PlayEffect("car_coin");
        StartCoroutine(TakeCoins());
        // The coin text is stretched 0.7 in height and TakeCoins shrinks it back 0.03 s later;
        // overlapping pickups each add and remove the same amount.
        CoinTXT.transform.localScale = new Vector3(CoinTXT.transform.localScale.x, CoinTXT.transform.localScale.y + 0.7f, CoinTXT.transform.localScale.z);
        Golds += value;
        CoinTXT.text = Golds.ToString();
        // Coins are saved on every pickup, so they are kept even if the level is lost.
        Saver.SetGolds(Golds);
    }

    IEnumerator TakeCoins()
    {
        yield return new WaitForSeconds(0.03f);
        CoinTXT.transform.localScale = new Vector3(CoinTXT.transform.localScale.x, CoinTXT.transform.localScale.y - 0.7f, CoinTXT.transform.localScale.z);

    }

    /// <summary>
    /// 添加燃料
    /// </summary>
    public void AddFuel()
    {
        float baseFuelTime = Game.Instance.StaticData.CarInfo[Saver.GetSelect("CarSelect") + 1].fuelTime;
        int FuelLevel = Saver.GetFuelLv(Saver.GetSelect("CarSelect"));
        // Each level adds the upgrade parameter times the base, floored to whole seconds: base 30,
        // parameter 0.1 and level 2 give floor(30 + 6) = 36.
        FuelTime = Mathf.Floor(baseFuelTime + baseFuelTime*Game.Instance.StaticData.UpgradeInfo[Consts.fuelTimeParam].parameter * FuelLevel);
        FuelSlider.maxValue = FuelTime;
        FuelSlider.value = FuelTime;
        FuelTXT.text = FuelTime.ToString();
    }

    public void GameWin()
    {
        StartCoroutine(Win());
    }

    IEnumerator Win()
    {
        // After a 0.1 s delay the win is sent only if isWin is still true.
        yield return new WaitForSeconds(0.1f);
        if (isWin)
        {
            SendEvent("E_EndLevel", new LevelEndArgs { LevelIndex = GameModel.PlayLevelIndex, IsSuccess = true });
            Saver.ShowInterstitial("end");
        }
    }

    public void StartFuelFinish()
    {
        StartCoroutine(DeadFuel());
    }

    IEnumerator DeadFuel()
    {
        // The same delay-and-recheck pattern, here for running out of fuel through fuelFinished.
        yield return new WaitForSeconds(0.1f);
        if (fuelFinished)
        {
            ResurgencePlane();
        }
    }

    IEnumerator Awardfalse()
    {
        yield return new WaitForSeconds(0.99f);
        coinAwardedBox.SetActive(false);
    }

    IEnumerator FaceTrue()
    {
        yield return new WaitForSeconds(1.56f);
        // The shrink tween starts and the panel is turned off at once, in the same frame.
        facePlane.GetComponent<Image>().transform.DOScale(new Vector2(0.1f, 0.1f), 0.6f);
        facePlane.SetActive(false);
    }

    private void ResurgencePlane()
    {
        // The ad revive button stays hidden until an S_HasVideo or S_HasInterstitial reply with
        // the free tag shows it.
        ResurgencePrice.SetActive(false);
        if (!IsFirstResurgence)
        {
            SendEvent("E_EndLevel", new LevelEndArgs { LevelIndex = GameModel.PlayLevelIndex, IsSuccess = false });
            Saver.ShowInterstitial("end");
            return;
        }
        // Asks whether an ad is ready before pausing; the answer comes back later as an event.
        Saver.CheckHasAwardAds("free");
        //自动游戏暂停
        Time.timeScale = 0;
        resurgencePlane.SetActive(true);
    }

    public void WaiveResurgence()
    {
        // Giving up sends the same failure end as a second death.
        SendEvent("E_EndLevel", new LevelEndArgs { LevelIndex = GameModel.PlayLevelIndex, IsSuccess = false });
        Saver.ShowInterstitial("end");
        resurgencePlane.SetActive(false);
    }

    //金额不足提醒
    IEnumerator HideLabel(float waitTime)
    {
        // The waits use realtimeSinceStartup so they run while the game is paused; the tip appears
        // after waitTime and is destroyed one second later.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + waitTime)
        {
            yield return null;
        }
        GameObject tx = Instantiate(Resources.Load("Prefabs/Animation/GetResAnim")) as GameObject;
        GetResAnimArgs gr = new GetResAnimArgs();
        gr.tipsInfo = "钻石不足！";
        tx.GetComponent<GetResAnim>().Init(gr);
        tx.transform.SetParent(resurgencePlane.transform);
        tx.transform.localPosition = new Vector3(0, 50, 0);
        tx.transform.localScale = Vector3.one;
        while (Time.realtimeSinceStartup < start + waitTime + 1)
        {
            yield return null;
        }
        Destroy(tx);
    }

    IEnumerator ParUIRibbon(float waitTime)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + waitTime)
        {
            yield return null;
        }
        GameObject tx = Instantiate(Resources.Load("Prefabs/Animation/parUI_ribbon")) as GameObject;
        tx.transform.SetParent(AinmGrid);
        tx.transform.localPosition = new Vector3(0, 200, 0);
        tx.transform.localScale = Vector3.one;

    }

    private void Resurgence()
    {
        // Only the first death offers a revive; the next one ends the level.
        IsFirstResurgence = false;
        resurgencePlane.SetActive(false);
        Debug.Log("------------------ is Resurgence");
        // The new car drops in 8 units above where the old one was.
        float targetPosX = player.position.x;
        float targetPosY = player.position.y;
        StartPoint.position = new Vector3(targetPosX, targetPosY + 8f, StartPoint.position.z);
        if( CarPrefabs != null)
        {
            Destroy(CarPrefabs);
        }
        // SpawnCar reads the moved StartPoint, so the move must come first.
        SpawnCar();
        Time.timeScale = 1f; //依旧原始速度运转
        // Fuel is refilled to full for the new run.
        AddFuel();
    }

    public override void RegisterEvents()
    {
        // UnRegisterEvents removes this same list, so the two must stay in step.
        AttentionEvents.Add("E_EnterScene");
        AttentionEvents.Add("E_GameWin");
        AttentionEvents.Add("E_GameLost");
        AttentionEvents.Add("E_JumpAward");
        AttentionEvents.Add("E_Face");
        AttentionEvents.Add("S_VideoBack");
        AttentionEvents.Add("S_HasVideo");
        AttentionEvents.Add("S_HasInterstitial");
        AttentionEvents.Add("E_SpeedUp");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_EnterScene");
        AttentionEvents.Remove("E_GameWin");
        AttentionEvents.Remove("E_GameLost");
        AttentionEvents.Remove("E_JumpAward");
        AttentionEvents.Remove("E_Face");
        AttentionEvents.Remove("S_VideoBack");
        AttentionEvents.Remove("S_HasVideo");
        AttentionEvents.Remove("S_HasInterstitial");
        AttentionEvents.Remove("E_SpeedUp");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_EnterScene":
                SceneArgs sa = (SceneArgs)data;
                // Only scene index 3 builds the level; other scene changes are ignored.
                if (sa.SceneIndex == 3)
                {
                    SpawnLevel();
                    SpawnCar();
                    // The level length comes from LevelInfo one slot past the level index, like
                    // CarInfo.
                    DitanceSlider.maxValue = Game.Instance.StaticData.LevelInfo[GameModel.PlayLevelIndex + 1].levelLength;
                    // On the first run the guide waits for OnClickGuide before the timers start.
                    if (Saver.GetIsFirstRun() == "true")
                    {
                        Saver.SetIsFirstRun("false");
                        guide.SetActive(true);
                    }
                    else
                    {
                        GameModel.IsPlaying = true;
                        guide.SetActive(false);
                        StartCoroutine(TimeStarts());
                        StartCoroutine(FuelStarts());
                    }
                }
                break;
            case "E_GameWin":           
                SendEvent("E_EndLevel", new LevelEndArgs { LevelIndex = GameModel.PlayLevelIndex, IsSuccess = true });
                Saver.ShowInterstitial("end");
                break;
            case "E_GameLost":
                ResurgencePlane();
                break;
            case "E_JumpAward":
                int jumpTime = (int)data;
                // Three or more jumps pay double: three jumps give 3 × JumpAward × 2, and two give
                // 2 × JumpAward.
                if (jumpTime >= 3) //飞越三次及以上
                {
                    AwardInfoTXT.text = "大飞跃奖励";
                    AwardNumTXT.text = "+ " + (jumpTime * Consts.JumpAward * 2).ToString();
                    AddCoin(jumpTime * Consts.JumpAward * 2);
                }
                else
                {
                    AwardInfoTXT.text = "飞跃奖励";
                    AwardNumTXT.text = "+ " + (jumpTime * Consts.JumpAward).ToString();
                    AddCoin(jumpTime * Consts.JumpAward);
                }
                coinAwardedBox.SetActive(true);
                StartCoroutine(Awardfalse());
                break;
            case "E_Face": // 过程图片
                // The event data names a sprite under Res/WinLoseUI; the panel scales up, and
                // FaceTrue hides it after 1.56 s.
                string imgUrl = data.ToString();
                    Face.GetComponent<Image>().overrideSprite = Resources.Load("Res/WinLoseUI/" + imgUrl, typeof(Sprite)) as Sprite;
                    facePlane.SetActive(true);
                    facePlane.GetComponent<Image>().transform.DOScale(new Vector3(1f, 1f), 0.6f);
                    StartCoroutine(FaceTrue());
                break;
            case "S_HasVideo":
                imgUrl = data.ToString();
                // Replies for other ad tags are ignored; only the free tag belongs to the revive.
                if (imgUrl != "free")
                {
                    return;
                }
                AdsType = "Video";
                ResurgencePrice.SetActive(true);
                break;
            case "S_HasInterstitial":
                imgUrl = data.ToString();
                if (imgUrl != "free")
                {
                    return;
                }
                AdsType = "Interstitial";
                ResurgencePrice.SetActive(true);
                break;
            case "S_VideoBack":
                imgUrl = data.ToString();
                if (imgUrl != "free")
                {
                    return;
                }
                Resurgence();
                break;
        }
    }
}
