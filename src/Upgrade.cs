/*
 * Drives the car upgrade screen for the car index returned by Saver.GetCurrentShowCar. It shows
 * gold, diamonds and stars, the four part levels (fuel, engine, wheel, suspension) and their
 * prices, and either lets the player buy a locked car or raise a part with gold. LoadUpgrade
 * copies persisted levels from Saver and limits and price inputs from the static CarInfo table
 * into fields. The upgrade methods and HandleEvent then work on those cached fields, so Show or
 * LoadUpgrade must run before any upgrade or E_UpgradeCar event. Buying takes two steps: BuyCar
 * checks funds and opens a confirmation panel, and BuyCarSrue charges the price and unlocks the
 * car.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Upgrade : View
{

    /// <summary>
    /// 油箱 发动机 轮胎 悬挂系统   
    /// </summary>
    int Engine, Fuel, Suspension, Wheel;
    /// <summary>
    /// Per-part level caps for the shown car, copied from CarInfo[id + 1] in LoadUpgrade; a part
    /// counts as maxed once its level reaches its cap.
    /// </summary>
    int maxEngineLv, maxFuelLv, maxSuspensionLv, maxWheelLv;
    /// <summary>
    /// Per-part values passed with the current level to Saver.UpgradePrice to get the cost of the
    /// next level.
    /// </summary>
    int fuelData, engineData, wheelData, suspensionData;
    /// <summary>
    /// Shown only when the car is unlocked; LoadUpgrade toggles every entry together.
    /// </summary>
    public GameObject[] upgradeBtns;
    public Image car;
    /// <summary>
    /// Slider order is fixed: 0 fuel, 1 engine, 2 wheel, 3 suspension. CarLvInfo and the upgrade
    /// methods write to these indices.
    /// </summary>
    public Slider[] slider_Lv;
    /// <summary>
    /// Index of the car on display, refreshed from Saver before use. Static data is looked up at id
    /// + 1, so car 0 reads CarInfo[1] and the sprite "car1".
    /// </summary>
    int id;
    public Text CoinsTXT, DiamsTXT, StarTXT;
    public Text FuelTXT, TorqueTXT, WheelTXT, SuspensionTXT;
    /// <summary>
    /// priceSpeedTXT holds the wheel upgrade price, and priceTorqueTXT holds the engine price.
    /// </summary>
    public Text priceFuelTXT, priceTorqueTXT, priceSpeedTXT, priceSuspensionTXT;
    public Text txt_buyCarPrice;
    public Text InfoTXT;
    public GameObject icon_Fuel, icon_Torque, icon_Wheel, icon_Suspension;
    public GameObject btn_play;
    public GameObject btn_buyCar;
    public GameObject tips;
    public GameObject UpgradePlane;
    public Button btn_Upgrade;
    public Text txt_Info;
    public Text txt_Price;
    public Transform CarPlane;
    public GameObject shopPlane;
    int m_SelectedIndex;

    public void Next()
    {
        // Sends the level select event first and hides this view afterwards; OnClickBack does the
        // same two steps in the reverse order.
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        SendEvent("E_UILevelSelect", null);
        Hide();
    }

    public void OnClickBack()
    {
        Hide();
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        SendEvent("E_UICarSelect", null);
    }

    public void OnClickInfo(int part)
    {
        // part uses the same numbering as HandleEvent's E_UpgradeCar switch: 1 fuel, 2 engine, 3
        // wheel, 4 suspension. This view registers for that event, so the click opens its own
        // detail panel.
        SendEvent("E_UpgradeCar", part);

    }

    public void HideInfo()
    {
        UpgradePlane.SetActive(false);
    }

    /// <summary>
    /// 购买汽车
    /// </summary>
    public void BuyCarSrue()
    {
        // Runs from the confirmation panel that BuyCar opens only when the balance covers the
        // price, so no funds check is repeated here. The sign of carPrice picks the currency: a
        // positive price is charged in diamonds, zero or negative in gold using its absolute
        // value. For example, -500 takes 500 gold and 30 takes 30 diamonds.
        shopPlane.SetActive(false);
        id =Saver.GetCurrentShowCar();
        if (Singleton<Game>.Instance.StaticData.CarInfo[id+1].carPrice > 0)
        {
            Saver.SetDiams(Saver.GetDiams() - Singleton<Game>.Instance.StaticData.CarInfo[id + 1].carPrice);
        }
        else
        {
            Saver.SetGolds(Saver.GetGolds() - Mathf.Abs(Singleton<Game>.Instance.StaticData.CarInfo[id + 1].carPrice));
        }       
        Singleton<Game>.Instance.Sound.PlayEffect("buy_car");
        // Unlock state 3 is the value LoadUpgrade tests to treat the car as owned.
        Saver.SetCarUnlock(id, 3);
        // Plays a reward animation showing the bought car's sprite, parented to this view at its
        // origin with unit scale and destroyed after two seconds.
        GameObject g = Instantiate(Resources.Load("Prefabs/Animation/GetAnimation")) as GameObject;
        GetAnimationArgs e = new GetAnimationArgs();
        e.img_car = Resources.Load("Res/CarUI/car" + (id + 1), typeof(Sprite)) as Sprite;
        g.GetComponent<GetAnimation>().Init(e);
        g.transform.SetParent(this.gameObject.transform);
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = Vector3.one;
        Destroy(g, 2f);
        // Redraws the screen, which now takes the unlocked branch and shows the upgrade controls.
        LoadUpgrade();

    }

    public void ShopPlaneClose()
    {
        shopPlane.SetActive(false);
    }


    #region actions

    public override string Name
    {
        get
        {
            // Identifier that names this view within the View framework.
            return "V_UIUpgrade";
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // LoadUpgrade fills the cached level, cap and price fields that every later upgrade call
        // depends on.
        LoadUpgrade();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 加载升级界面基本信息
    /// </summary>
    public void LoadUpgrade()
    {
        // Refreshes balances and the car sprite first, then reloads all per-part state for the
        // current car, so switching cars only needs another call here.
        CoinsTXT.text = Saver.scienceNum(Saver.GetGolds());
        DiamsTXT.text = Saver.scienceNum(Saver.GetDiams());
        StarTXT.text = Saver.GetPassAllStar().ToString();
        id = Saver.GetCurrentShowCar();
        car.sprite = Resources.Load("Res/CarUI/car" + (id + 1), typeof(Sprite)) as Sprite;

        Engine = Saver.GetEngineLv(id);
        Fuel = Saver.GetFuelLv(id);
        Suspension = Saver.GetSuspensionLv(id);
        Wheel = Saver.GetWheelLv(id);
        maxEngineLv = Singleton<Game>.Instance.StaticData.CarInfo[id + 1].maxEngineLv;
        maxFuelLv = Singleton<Game>.Instance.StaticData.CarInfo[id + 1].maxFuelLv;
        maxSuspensionLv = Singleton<Game>.Instance.StaticData.CarInfo[id + 1].maxSuspensionLv;
        maxWheelLv = Singleton<Game>.Instance.StaticData.CarInfo[id + 1].maxWheelLv;
        fuelData = Singleton<Game>.Instance.StaticData.CarInfo[id + 1].fuelData;
        engineData = Singleton<Game>.Instance.StaticData.CarInfo[id + 1].engineData;
        wheelData = Singleton<Game>.Instance.StaticData.CarInfo[id + 1].wheelData;
        suspensionData = Singleton<Game>.Instance.StaticData.CarInfo[id + 1].suspensionData;


        //is unlock
        if (Saver.GetCarUnlock(id) != 3)
        {
            InfoTXT.text = "购买汽车";
            btn_play.SetActive(false);
            btn_buyCar.SetActive(true);

            for (int i = 0; i < upgradeBtns.Length; i++)
            {
                upgradeBtns[i].SetActive(false);
            }

            //get static 
            CarLvInfo();
            //get carPrice in static
            int carUpgradeGolds = Singleton<Game>.Instance.StaticData.CarInfo[id + 1].carPrice;
            // The button sprite follows the same sign rule as the purchase: negative price is a
            // gold purchase showing the absolute value, while zero or positive uses the other
            // sprite and shows the raw value.
            if (carUpgradeGolds < 0)
            {
                btn_buyCar.GetComponent<Image>().overrideSprite = Resources.Load("Res/UI/car_buy", typeof(Sprite)) as Sprite;
                txt_buyCarPrice.text = Mathf.Abs(Singleton<Game>.Instance.StaticData.CarInfo[id + 1].carPrice).ToString();
            }
            else
            {
                btn_buyCar.GetComponent<Image>().overrideSprite = Resources.Load("Res/ShopUI/bt_buy1", typeof(Sprite)) as Sprite;
                txt_buyCarPrice.text = Singleton<Game>.Instance.StaticData.CarInfo[id + 1].carPrice.ToString();
            }

            icon_Fuel.GetComponent<Button>().enabled = false;
            icon_Torque.GetComponent<Button>().enabled = false;
            icon_Wheel.GetComponent<Button>().enabled = false;
            icon_Suspension.GetComponent<Button>().enabled = false;

        }
        else
        {
            InfoTXT.text = "升级汽车";

            btn_play.SetActive(true);
            btn_buyCar.SetActive(false);

            for (int i = 0; i < upgradeBtns.Length; i++)
            {
                upgradeBtns[i].SetActive(true);
            }

            icon_Fuel.GetComponent<Button>().enabled = true;
            icon_Torque.GetComponent<Button>().enabled = true;
            icon_Wheel.GetComponent<Button>().enabled = true;
            icon_Suspension.GetComponent<Button>().enabled = true;

            //get Static
            CarLvInfo();
            //油箱,发动机,轮子，悬架系统的价格
            if (Engine < maxEngineLv)
                priceTorqueTXT.text = Saver.UpgradePrice(Engine, engineData).ToString();
            else
                priceTorqueTXT.text = "满级";

            if (Wheel < maxWheelLv)
                priceSpeedTXT.text = Saver.UpgradePrice(Wheel, wheelData).ToString();
            else
                priceSpeedTXT.text = "满级";

            if (Fuel < maxFuelLv)
                priceFuelTXT.text = Saver.UpgradePrice(Fuel, fuelData).ToString();
            else
                priceFuelTXT.text = "满级";

            if (Suspension < maxSuspensionLv)
                priceSuspensionTXT.text = Saver.UpgradePrice(Suspension, suspensionData).ToString();
            else
                priceSuspensionTXT.text = "满级";
        }
        // The achievement hint is refreshed in both branches.
        tips.SetActive(Saver.AchieveTips());

    }

    private void CarLvInfo()
    {
        // Sets maxValue before value, so a cached level larger than the previous car's cap is not
        // clamped by the old limit.
        slider_Lv[0].maxValue = maxFuelLv;
        slider_Lv[1].maxValue = maxEngineLv;
        slider_Lv[2].maxValue = maxWheelLv;
        slider_Lv[3].maxValue = maxSuspensionLv;
        slider_Lv[0].value = Fuel;
        slider_Lv[1].value = Engine;
        slider_Lv[2].value = Wheel;
        slider_Lv[3].value = Suspension;
        // Labels read as level over cap, for example "3 / 10".
        FuelTXT.text = Fuel.ToString() + " / " + maxFuelLv;
        TorqueTXT.text = Engine.ToString() + " / " + maxEngineLv;
        WheelTXT.text = Wheel.ToString() + " / " + maxWheelLv;
        SuspensionTXT.text = Suspension.ToString() + " / " + maxSuspensionLv;

    }

    /// <summary>
    /// 判断汽车当前是否满级
    /// </summary>
    void IsCarLvFull()
    {
        // Holds only when all four parts are at or above their caps. Each upgrade method calls
        // this right after a successful level rise, and the maxed check in those methods stops
        // further calls through them. Each call that finds every part full adds one to achievement
        // 1 and writes 3 under "CarLvFull" plus the car id.
        if (Engine >= maxEngineLv && Suspension >= maxSuspensionLv && Fuel >= maxFuelLv && Wheel >= maxWheelLv)
        {
            Saver.SetAchieveProgress(1, Saver.GetAchieveProgress(1) + 1);
            PlayerPrefs.SetInt("CarLvFull" + id, 3);
            tips.SetActive(Saver.AchieveTips());
        }
    }

    void Update()
    {

    }


    /// <summary>
    /// 升级按钮点击动画
    /// </summary>
    IEnumerator UpgradeAnimation(int id)
    {
        // 0.4 seconds matches the DOScale tween started by each upgrade: 0.2 seconds up to 1.1 and
        // 0.2 back, two yoyo loops. Resetting the scale to one afterwards leaves the icon at rest
        // even if the tween stops early. The parameter id is the part number, not the car field.
        yield return new WaitForSeconds(0.4f);
        switch (id)
        {
            case 1:
                icon_Fuel.transform.localScale = Vector3.one;
                break;
            case 2:
                icon_Torque.transform.localScale = Vector3.one;
                break;
            case 3:
                icon_Wheel.transform.localScale = Vector3.one;
                break;
            case 4:
                icon_Suspension.transform.localScale = Vector3.one;
                break;

        }
    }

    public void EngineUpgrade()
    {
        // The price is computed from the level before the increment, so the gold removed equals
        // the price shown. For example, at level 2 the charge is UpgradePrice(2, engineData), and
        // the label then shows UpgradePrice(3, engineData). If gold falls short, the shop opens on
        // its gold tab. At the cap only the level-up sound plays.
        if (Engine < maxEngineLv)
        {
            if (Saver.GetGolds() >= Saver.UpgradePrice(Engine, engineData))
            {
                Singleton<Game>.Instance.Sound.PlayEffect("upgrade");
                icon_Torque.transform.DOScale(1.1f, 0.2f).SetLoops(2, LoopType.Yoyo);
                StartCoroutine(UpgradeAnimation(2));
                Saver.SetGolds(Saver.GetGolds() - Saver.UpgradePrice(Engine, engineData));
                Engine++;        
                // Persists the new level for the current car before the labels, slider and
                // full-car check are refreshed. The detail panel then closes.
                Saver.SetEngineLv(id, Engine);
                CoinsTXT.text = Saver.scienceNum(Saver.GetGolds());
                TorqueTXT.text = Engine + " / " + maxEngineLv;
                if (Engine < maxEngineLv)
                    priceTorqueTXT.text = Saver.UpgradePrice(Engine, engineData).ToString();
                else
                    priceTorqueTXT.text = "满级";
                slider_Lv[1].value = Engine;
                IsCarLvFull();
                UpgradePlane.SetActive(false);
            }
            else
            {
                Singleton<Game>.Instance.Sound.PlayEffect("button");
                SendEvent("E_UIShop", "Golds");
            }
        }
        else
        {
            Singleton<Game>.Instance.Sound.PlayEffect("Level_up");
        }
    }

    public void SuspensionUpgrade()
    {
        // Same flow as EngineUpgrade, applied to suspension: icon 4, slider 3.
        if (Suspension < maxSuspensionLv)
        {
            if (Saver.GetGolds() >= Saver.UpgradePrice(Suspension, suspensionData))
            {
                Singleton<Game>.Instance.Sound.PlayEffect("upgrade");
                icon_Suspension.transform.DOScale(1.1f, 0.2f).SetLoops(2, LoopType.Yoyo);
                StartCoroutine(UpgradeAnimation(4));
                Saver.SetGolds(Saver.GetGolds() - Saver.UpgradePrice(Suspension, suspensionData));
                Suspension++;
                Saver.SetSuspensionLv(id, Suspension);
                CoinsTXT.text = Saver.scienceNum(Saver.GetGolds());
                SuspensionTXT.text = Suspension + " / " + maxSuspensionLv;
                if (Suspension < maxSuspensionLv)
                    priceSuspensionTXT.text = Saver.UpgradePrice(Suspension, suspensionData).ToString();
                else
                    priceSuspensionTXT.text = "满级";
                slider_Lv[3].value = Suspension;
                IsCarLvFull();
                UpgradePlane.SetActive(false);
            }
            else
            {
                Singleton<Game>.Instance.Sound.PlayEffect("button");
                SendEvent("E_UIShop", "Golds");
            }
        }
        else
        {
            Singleton<Game>.Instance.Sound.PlayEffect("Level_up");
        }
    }


    public void FuelUpgrade()
    {
        // Same flow as EngineUpgrade, applied to fuel: icon 1, slider 0.
        if (Fuel < maxFuelLv)
        {
            if (Saver.GetGolds() >= Saver.UpgradePrice(Fuel, fuelData))
            {
                Singleton<Game>.Instance.Sound.PlayEffect("upgrade");
                icon_Fuel.transform.DOScale(1.1f, 0.2f).SetLoops(2, LoopType.Yoyo);
                StartCoroutine(UpgradeAnimation(1));
                Saver.SetGolds(Saver.GetGolds() - Saver.UpgradePrice(Fuel, fuelData));
                Fuel++;
                Saver.SetFuelLv(id, Fuel);
                CoinsTXT.text = Saver.scienceNum(Saver.GetGolds());
                FuelTXT.text = Fuel + " / " + maxFuelLv;
                if (Fuel < maxFuelLv)
                    priceFuelTXT.text = Saver.UpgradePrice(Fuel, fuelData).ToString();
                else
                    priceFuelTXT.text = "满级";
                slider_Lv[0].value = Fuel;
                IsCarLvFull();
                UpgradePlane.SetActive(false);
            }
            else
            {
                Singleton<Game>.Instance.Sound.PlayEffect("button");
                SendEvent("E_UIShop", "Golds");
            }
        }
        else
        {
            Singleton<Game>.Instance.Sound.PlayEffect("Level_up");
        }
    }


    public void WheelUpgrade()
    {
        // Same flow as EngineUpgrade, applied to wheels: icon 3, slider 2, price shown in
        // priceSpeedTXT.
        if (Wheel < maxWheelLv)
        {
            if (Saver.GetGolds() >= Saver.UpgradePrice(Wheel, wheelData))
            {
                Singleton<Game>.Instance.Sound.PlayEffect("upgrade");
                icon_Wheel.transform.DOScale(1.1f, 0.2f).SetLoops(2, LoopType.Yoyo);
                StartCoroutine(UpgradeAnimation(3));
                Saver.SetGolds(Saver.GetGolds() - Saver.UpgradePrice(Wheel, wheelData));
                Wheel++;
                Saver.SetWheelLv(id, Wheel);
                CoinsTXT.text = Saver.scienceNum(Saver.GetGolds());
                WheelTXT.text = Wheel + " / " + maxWheelLv;
                if (Wheel < maxWheelLv)
                    priceSpeedTXT.text = Saver.UpgradePrice(Wheel, wheelData).ToString();
                else
                    priceSpeedTXT.text = "满级";
                slider_Lv[2].value = Wheel;
                IsCarLvFull();
                UpgradePlane.SetActive(false);
            }
            else
            {
                Singleton<Game>.Instance.Sound.PlayEffect("button");
                SendEvent("E_UIShop","Golds");
            }
        }
        else
        {
            Singleton<Game>.Instance.Sound.PlayEffect("Level_up");
        }
    }

    /// <summary>
    /// 购买汽车按钮点击事件
    /// </summary>
    public void BuyCar()
    {
        // Only checks funds and opens the confirmation panel; BuyCarSrue does the charging. The
        // price sign picks the currency, and a shortfall opens the shop on the matching Diams or
        // Golds tab.
        Singleton<Game>.Instance.Sound.PlayEffect("buy_car");
        id = Saver.GetCurrentShowCar();
        if (Singleton<Game>.Instance.StaticData.CarInfo[id + 1].carPrice > 0)
        {
            if (Saver.GetDiams() >= Singleton<Game>.Instance.StaticData.CarInfo[id + 1].carPrice)
            {
                shopPlane.SetActive(true);
            }
            else
            {
                SendEvent("E_UIShop", "Diams");
                Singleton<Game>.Instance.Sound.PlayEffect("button");
            }
        }
        else
        {
            if (Saver.GetGolds() >= Mathf.Abs(Singleton<Game>.Instance.StaticData.CarInfo[id + 1].carPrice))
            {
                shopPlane.SetActive(true);
            }
            else
            {
                Singleton<Game>.Instance.Sound.PlayEffect("button");
                SendEvent("E_UIShop", "Golds");
            }
        }

    }
    #endregion
    public override void RegisterEvents()
    {
        // These five names must match the cases in HandleEvent, and UnRegisterEvents removes the
        // same set.
        AttentionEvents.Add("E_UIUpgrade");
        AttentionEvents.Add("E_UpdataCions");
        AttentionEvents.Add("E_AchieveTips");
        AttentionEvents.Add("E_UpgradeCar");
        AttentionEvents.Add("E_OpenUpgrade");
    }
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIUpgrade");
        AttentionEvents.Remove("E_UpdataCions");
        AttentionEvents.Remove("E_AchieveTips");
        AttentionEvents.Remove("E_UpgradeCar");
        AttentionEvents.Remove("E_OpenUpgrade");
        
    }


    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UIUpgrade":
                // E_UIUpgrade toggles visibility, while E_OpenUpgrade always shows and reloads.
                if (gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
                break;
            case "E_UpdataCions":
                CoinsTXT.text = Saver.scienceNum(Saver.GetGolds());
                DiamsTXT.text = Saver.scienceNum(Saver.GetDiams());
                break;
            case "E_AchieveTips":
                tips.SetActive(Saver.AchieveTips());
                break;
            case "E_UpgradeCar":              
                // data must be a boxed int part number from 1 to 4; a value outside 1 to 4 opens
                // the panel without changing its content.
                int upId = (int)data;
                UpgradePlane.SetActive(true);
            
                switch (upId)
                {
                    //fuel
                    case 1:
                        // Re-reads the level from Saver for the cached car id. The cap and price
                        // inputs still come from the last LoadUpgrade, so that call must have been
                        // made for the same car.
                        Fuel = Saver.GetFuelLv(id);
                        if (Fuel < maxFuelLv)
                        {
                            btn_Upgrade.gameObject.SetActive(true);
                            txt_Info.text = "扩大油箱容量，使你的车辆行驶的更远！";
                            txt_Price.text = Saver.UpgradePrice(Fuel, fuelData).ToString();
                            // Clearing listeners before adding one keeps the shared button bound
                            // to exactly one part's upgrade. Without it, a click after opening
                            // several parts would upgrade each of them.
                            btn_Upgrade.onClick.RemoveAllListeners();
                            btn_Upgrade.onClick.AddListener(delegate { FuelUpgrade(); });
                        }
                        else {
                            txt_Price.text = "满级";
                            // At the cap the upgrade button is hidden and the price shows the
                            // full-level text.
                            btn_Upgrade.gameObject.SetActive(false);
                        }
                        break;
                    //engine
                    case 2:
                        Engine = Saver.GetEngineLv(id);
                        if (Engine < maxEngineLv)
                        {
                            btn_Upgrade.gameObject.SetActive(true);
                            txt_Info.text = "改进引擎部件提高功率。提升车辆的马达以及速度！";
                            txt_Price.text = Saver.UpgradePrice(Engine, engineData).ToString();
                            btn_Upgrade.onClick.RemoveAllListeners();
                            btn_Upgrade.onClick.AddListener(delegate { EngineUpgrade(); });
                        }
                        else
                        {
                            txt_Price.text = "满级";
                            btn_Upgrade.gameObject.SetActive(false);
                        }
                        break;
                    case 3://Wheel
                        Wheel = Saver.GetWheelLv(id);
                        if (Wheel < maxWheelLv)
                        {
                            btn_Upgrade.gameObject.SetActive(true);
                            txt_Info.text = "改进轮胎增强抓地力。从而提高爬坡能力！";
                            txt_Price.text = Saver.UpgradePrice(Wheel, wheelData).ToString();
                            btn_Upgrade.onClick.RemoveAllListeners();
                            btn_Upgrade.onClick.AddListener(delegate { WheelUpgrade(); });
                        }
                        else
                        {
                            txt_Price.text = "满级";
                            btn_Upgrade.gameObject.SetActive(false);
                        }
                        break;
                    case 4://Suspension
                        Suspension = Saver.GetSuspensionLv(id);
                        if (Suspension < maxSuspensionLv)
                        {
                            btn_Upgrade.gameObject.SetActive(true);
                            txt_Info.text = "改进减震系统可以增强行驶过程中的稳定性！";
                            txt_Price.text = Saver.UpgradePrice(Suspension, suspensionData).ToString();
                            btn_Upgrade.onClick.RemoveAllListeners();
                            btn_Upgrade.onClick.AddListener(delegate { SuspensionUpgrade(); });
                        }
                        else
                        {
                            txt_Price.text = "满级";
                            btn_Upgrade.gameObject.SetActive(false);
                        }
                        break;
                }
                break;
            case "E_OpenUpgrade":
                // Unlike E_UIUpgrade, this always shows the view and reloads its data.
                Show();
                break;      
        }
    }
}
