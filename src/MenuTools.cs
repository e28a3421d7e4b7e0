/*
 * Drives the main menu screen: menu buttons turn into sound effects and SendEvent messages, and a
 * limited gift offer is shown, bought and granted. Start reads the stored countdown deadline and
 * calls LoadingGift, which picks the gift icon to show from the GetGift3/GetGift4 prefs and car
 * unlock states. Update then renders the remaining time each frame until it runs out. Clicking the
 * icon runs OnClickGift, whose buy button calls GetGift to start Saver.DoPay; the payment result
 * returns as an S_GetGift event into HandleEvent, which calls GetGiftBack to grant rewards and
 * rerun LoadingGift. GetGift3Ok mirrors the GetGift3 pref and is shared by Update, Awake and
 * GetGiftBack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class MenuTools : View 
{
    int m_SelectedIndex;
    public int startScore;

    public Text CoinsTXT;

    public GameObject giftIcon;

    public GameObject redCarIcon;

    public GameObject btn_getGift;
    public Image img_Icon;
    public Text txt_giftCountDown;

    public GameObject goodComment;


    long updateTime;
    long giftCountDown;

    /// <summary>
    /// Holds 3 once the red gift is finished, either bought or run out; Update stops the countdown
    /// at that value. It is loaded from the GetGift3 pref in Awake and written back by Update and
    /// GetGiftBack.
    /// </summary>
    int GetGift3Ok;

    /// <summary>
    /// 商品价格
    /// </summary>
    int buyGoldsPrice;
    /// <summary>
    /// 商品id
    /// </summary>
    string productId;
    /// <summary>
    /// 商品name
    /// </summary>
    string productName;
    /// <summary>
    /// 商品描述
    /// </summary>
    string productDesc;

    public override string Name
    {
        get { return Consts.V_MenuTools; }
    }


    public void ChooseLevel()
    {
        Debug.Log("----------------Start Game");
		Singleton<Game>.Instance.Sound.PlayEffect("button");
        LevelStartArgs args = new LevelStartArgs();
        // The level index comes from the stored LevelSelect choice, not from a parameter, so that
        // choice must be saved before this runs.
        args.LevelIndex = Saver.GetSelect("LevelSelect");
        SendEvent(Consts.E_StartLevel, args);
    }


    public void MapGoBack()
    {
		Singleton<Game>.Instance.Sound.PlayEffect("button");
		Singleton<Game>.Instance.LoadScene(1);
    }

    public void GetShoping(string str)
    {
		Singleton<Game>.Instance.Sound.PlayEffect("button");
        SendEvent(Consts.E_UIShop,str);
    }

    public void OnClickAchieve()
    {
        SendEvent(Consts.E_UIAchievement);
    }

    public void BuyDiams(string TempPayKey)
    {

        // int.Parse throws on a non-numeric key. Unlike SDKInteractive.BuyDiams, every key is
        // forwarded as S_BuyDiams, including the gift keys 9 and 10.
        int payKey = int.Parse(TempPayKey);
        SendEvent("S_BuyDiams",payKey);
    }

    // gift close
    public void OnClickGiftClose()
    {
        redCarIcon.SetActive(false);
    }

    public void OnClickComment()
    {
        Saver.GotoMarket();
    }



    void Awake()
    {
        // Default 0 means the red gift is still open; reading it in Awake lets Update see it from
        // the first frame.
        GetGift3Ok = PlayerPrefs.GetInt("GetGift3",0);
    }

    void Start()
    {
        Saver.ShowBanner("main");
        goodComment.SetActive(false);
        // The comment prompt is only considered once RunGameNum is 2 or more.
        if(PlayerPrefs.GetInt("RunGameNum",0)>1)
            Saver.IsShowComment();
        updateTime = long.Parse(Saver.GetUpdateTime());
        // The deadline must already be stored as a numeric string; Update compares it with
        // Timer.GameTime.
        giftCountDown = long.Parse(PlayerPrefs.GetString("giftCountDown"));
        LoadingGift();

    }

    void Update()
    {
        // 解锁 不显示倒计时
        if(GetGift3Ok==3)
        {
            // Once the red gift is finished, the countdown text is no longer updated.
            return;
        }
        // 更新倒计时
        if(Application.internetReachability==NetworkReachability.NotReachable)
        {
            // While offline, a fixed message replaces the countdown and the code returns before
            // the expiry check, so running out is not recorded until the network is back.
            txt_giftCountDown.text = "请连接网络";
            return;
        }

        // The remaining time is the deadline minus the game time, clamped to zero once the
        // deadline has passed; the formatting below treats it as seconds.
        long sec = giftCountDown - Singleton<Game>.Instance.Timer.GameTime;
        if(sec<0)
            sec = 0;

        string Hour = (sec/3600).ToString();
        string Min =(sec%3600/60).ToString();
        string Sec = (sec%60).ToString();

        // Each part is zero-padded to two digits by hand, with a one-character string getting a
        // leading 0. For sec = 3725, Hour "1", Min "2" and Sec "5" give 01:02:05; for sec = 4000,
        // "1", "6" and "40" give 01:06:40.
        string updataTime = string.Format("{0}{1}:{2}{3}:{4}{5}",(Hour.Length==2?int.Parse(Hour.Substring(0,1)):0),
            (Hour.Length==2?int.Parse(Hour.Substring(1,1)):int.Parse(Hour.Substring(0,1))),
            (Min.Length==2?int.Parse(Min.Substring(0,1)):0),
            (Min.Length==2?int.Parse(Min.Substring(1,1)):int.Parse(Min.Substring(0,1))),
            (Sec.Length==2?int.Parse(Sec.Substring(0,1)):0),
            (Sec.Length==2?int.Parse(Sec.Substring(1,1)):int.Parse(Sec.Substring(0,1))));

        txt_giftCountDown.text = updataTime;

        // Running out is recorded the same way as a purchase: the flag and pref become 3, so
        // Update stops and the next LoadingGift offers the yellow gift or nothing.
        if(sec<=0)
        {
            GetGift3Ok=3;
            PlayerPrefs.SetInt("GetGift3",3);
        }

    }

    /// <summary>
    /// Chooses at most one gift for the single icon. The red gift (id 3) is shown while neither its
    /// pref nor car 7's unlock is 3; otherwise the yellow gift (id 4) is shown under the same test
    /// for car 4; otherwise the icon is hidden. Listeners are removed before adding, so repeated
    /// calls such as the one after a purchase leave exactly one handler.
    /// </summary>
    void LoadingGift()
    {
        int getGiftThree=PlayerPrefs.GetInt("GetGift3");
        int getGiftFour=PlayerPrefs.GetInt("GetGift4");

        if(getGiftThree!=3 && Saver.GetCarUnlock(7)!=3)
        {
            giftIcon.SetActive(true);
            giftIcon.GetComponent<Button>().onClick.RemoveAllListeners();
            giftIcon.GetComponent<Button>().onClick.AddListener(() => {OnClickGift(3);});

            // red icon
            giftIcon.GetComponent<Image>().overrideSprite =   Resources.Load("Res/GiftUI/GiftIcon3",typeof(Sprite)) as Sprite;
        }
        else if(getGiftFour!=3 && Saver.GetCarUnlock(4)!=3) // yellow icon
        {
            giftIcon.SetActive(true);
            giftIcon.GetComponent<Button>().onClick.RemoveAllListeners();
            giftIcon.GetComponent<Button>().onClick.AddListener(() => {OnClickGift(4);});
            giftIcon.GetComponent<Image>().overrideSprite =   Resources.Load("Res/GiftUI/GiftIcon4",typeof(Sprite)) as Sprite;

            // Clears any countdown text left over from the red gift.
            txt_giftCountDown.text = string.Empty;

        }
        else  // den show gift
        {
            giftIcon.SetActive(false);
        }
          
    }

    /// <summary>
    /// Opens the purchase panel with the picture for giftId and rebinds the buy button, so it pays
    /// only for this gift.
    /// </summary>
    void OnClickGift(int giftId)
    {
        // 付费礼包 
        redCarIcon.SetActive(true);
        img_Icon.overrideSprite =   Resources.Load("Res/GiftUI/Gift"+giftId,typeof(Sprite)) as Sprite;
        btn_getGift.GetComponent<Button>().enabled = true;

        btn_getGift.GetComponent<Button>().onClick.RemoveAllListeners();
        btn_getGift.GetComponent<Button>().onClick.AddListener(()=>{GetGift(giftId);});
    }

    /// <summary>
    /// Starts payment. Product ids "9" and "10" are the pay keys that later reach GetGiftBack
    /// through S_GetGift. Any giftId other than 3 or 4 does nothing.
    /// </summary>
    void GetGift(int giftId)
    {
            switch(giftId)
            {
                case 3:
                Debug.Log("----------------- SDK Pay");

                buyGoldsPrice = 6;
                productId = "9";
                productName = "限时礼包";
                productDesc = "限时礼包";

                Saver.DoPay(buyGoldsPrice,productId,productName,productDesc);
                break;

                case 4:
                    buyGoldsPrice = 6;
                    productId = "10";
                    productName = "新手礼包";
                    productDesc = "新手礼包";

                    Saver.DoPay(buyGoldsPrice,productId,productName,productDesc);
                    break;
            }
    }

    /// <summary>
    /// Grants a paid gift after S_GetGift delivers its pay key. Key 9 unlocks car 7, adds 8888
    /// golds and marks GetGift3 done; key 10 unlocks car 4, adds 12888 golds and marks GetGift4
    /// done. Both make the car current and selected, show a reward animation for two seconds,
    /// advance achievement 3 by one, refresh the gift icon and send the upgrade and close events.
    /// Any other key changes nothing.
    /// </summary>
    void GetGiftBack(int payKey)
    {
        // Gift id, 3 or 4, used to build the GetGift3 or GetGift4 pref key.
        int aresId=0;
        switch(payKey)
        {
                case 9:
            aresId = 3;
                    redCarIcon.SetActive(false);

            Saver.SetCarUnlock(7,3);
            Saver.SetGolds(Saver.GetGolds()+8888);

                    Saver.SetCurrentShowCar(7);
            Saver.SetSelect("CarSelect", 7);

            GameObject AniGameObject = Instantiate(Resources.Load("Prefabs/Animation/GetAnimation")) as GameObject;
            GetAnimationArgs args = new GetAnimationArgs();
            args.img_car =   Resources.Load("Res/CarUI/car8",typeof(Sprite)) as Sprite;
            AniGameObject.GetComponent<GetAnimation>().Init(args);
            AniGameObject.transform.SetParent(this.gameObject.transform);
            AniGameObject.transform.localPosition = Vector3.zero;
            AniGameObject.transform.localScale = Vector3.one;
            Destroy(AniGameObject,2f);

            Saver.SetAchieveProgress(3,Saver.GetAchieveProgress(3)+1);

                    // Stops Update's countdown at once instead of waiting for the next Awake.
                    GetGift3Ok = 3;

                    // act once
                    PlayerPrefs.SetInt("GetGift"+aresId,3);

                    // Runs after the pref is written, so the icon moves on to the yellow gift or
                    // hides.
                    LoadingGift();

                    SendEvent(Consts.E_CloseUI,null);
                    SendEvent(Consts.E_OpenUpgrade,null);
                    Debug.Log("-------------------------get gift1  :"+payKey);
                    break;

                case 10:
            aresId = 4;
                    redCarIcon.SetActive(false);

                    Saver.SetCarUnlock(4,3);
            Saver.SetGolds(Saver.GetGolds()+12888);

                    Saver.SetCurrentShowCar(4);
            Saver.SetSelect("CarSelect", 4);

            GameObject AniGameObject2 = Instantiate(Resources.Load("Prefabs/Animation/GetAnimation")) as GameObject;
            GetAnimationArgs args2 = new GetAnimationArgs();
            args2.img_car =   Resources.Load("Res/CarUI/car5",typeof(Sprite)) as Sprite;
            AniGameObject2.GetComponent<GetAnimation>().Init(args2);
            AniGameObject2.transform.SetParent(this.gameObject.transform);
            AniGameObject2.transform.localPosition = Vector3.zero;
            AniGameObject2.transform.localScale = Vector3.one;
            Destroy(AniGameObject2,2f);

            Saver.SetAchieveProgress(3,Saver.GetAchieveProgress(3)+1);

                    PlayerPrefs.SetInt("GetGift"+aresId,3);
                    LoadingGift();
                    SendEvent(Consts.E_OpenUpgrade,null);
                    SendEvent(Consts.E_CloseUI,null);
            Debug.Log("-------------------------get gift2   :"+payKey);
                    break;

        }
    }

    public override void RegisterEvents()
    {
        this.AttentionEvents.Add(Consts.E_EnterScene);

        this.AttentionEvents.Add("S_GetGift");
        this.AttentionEvents.Add("S_GoodComment");
        this.AttentionEvents.Add("S_CommentBack");

    }

    public override void UnRegisterEvents()
    {
        this.AttentionEvents.Remove(Consts.E_EnterScene);
        this.AttentionEvents.Remove("S_GetGift");

        this.AttentionEvents.Remove("S_GoodComment");
        this.AttentionEvents.Remove("S_CommentBack");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case Consts.E_EnterScene:
                SceneArgs sceneArgs = (SceneArgs)data;
                // Only scene index 2 is handled. It plays background music and reopens the panel
                // named by the BackScene pref, falling back to map select for any other value.
                // BackScene is then reset to "0", so the next entry also falls back to map select
                // unless it is set again.
                if (sceneArgs.SceneIndex == 2)
                {			        
					Singleton<Game>.Instance.Sound.PlayMusic("bg_music1");

                    switch (PlayerPrefs.GetString("BackScene"))
                    {
                        case "Upgrade":
                            SendEvent(Consts.E_UIUpgrade);
                            break;

                        case "Level":
                            SendEvent(Consts.E_UILevelSelect);
                            break;

                        case "Car":
                            SendEvent(Consts.E_UICarSelect);
                            break;
                        case "Map":
                            SendEvent(Consts.E_UIMapSelect);
                            break;
                        default:
                            SendEvent(Consts.E_UIMapSelect);
                            break;
                    }

                PlayerPrefs.SetString("BackScene", "0");
                   if(Saver.GetSignIsTime()=="true")
                   { 
                        SendEvent(Consts.E_UISign,null);
                   }

                    // An interstitial is requested only when GameModel.IsSuccess is false.
                    GameModel gameModel = GetModel<GameModel>();
                    if (!gameModel.IsSuccess)
                    {
                        Saver.ShowInterstitial("home");
                    }
                }


                break;
                
            case "S_GetGift":

                // data is the pay key, 9 or 10, sent by SDKInteractive.BuyDiams.
                int aresId = (int)data;
                GetGiftBack(aresId);
                break;

            case "S_GoodComment":

                goodComment.SetActive(true);
                break;   

            case "S_CommentBack":
                int commentBack = (int) data;

            // Values below 1 give nothing. Any positive value grants the same fixed 100 diamonds;
            // for example, 1 and 5 both give 100.
            if (commentBack < 1)
                return;

            Debug.Log("---------------------good Comment Award  :" + commentBack);
            GameObject AniGameObject = Instantiate(Resources.Load("Prefabs/Animation/GetAnimation")) as GameObject;
            GetAnimationArgs args = new GetAnimationArgs();
            args.img_coins = Resources.Load("Res/ShopUI/shop_gem_2", typeof(Sprite)) as Sprite;
            args.num = 100.ToString();
            AniGameObject.GetComponent<GetAnimation>().Init(args);
            AniGameObject.transform.SetParent(this.gameObject.transform);
            AniGameObject.transform.localPosition = Vector3.zero;
            AniGameObject.transform.localScale = Vector3.one;
            Destroy(AniGameObject, 1.5f);

            Saver.SetDiams(Saver.GetDiams() + 100);
            // Broadcast after the diamond count changes.
            SendEvent("E_UpdataCions");


                break;           
        }
    }

}
