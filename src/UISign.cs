/*
 * Runs the daily sign-in panel. Show loads the claimed-day count and the "claim available" flag
 * from Saver, and loadSign builds the day buttons from them. GetSignOk grants the reward for a day
 * and saves the new state. It is reached from a day button or the claim button with a multiplier
 * of 1, or with 2 when an "S_VideoBack" event arrives for "signin". Ad-availability events set
 * AdsType and reveal the double-claim button. DoubleGetSign then reads AdsType to choose between a
 * rewarded video and an interstitial.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 签到界面
/// </summary>
public class UISign : View
{
    /// <summary>
    /// Parallel arrays indexed by day minus one. The reward table in GetSignOk covers days 1 to 7.
    /// </summary>
    public Button[] btn_Sign;
    public GameObject[] img_SignsOk;
    public Text txt_Countdown;
    public GameObject btn_Get;
    public GameObject btn_DoubleGet;

    private long nowTime;
    private int m_day;

	/// <summary>
	/// Holds "true" or "false" as loaded from Saver in Show. Only the exact string "true" lets the
	/// current day be claimed.
	/// </summary>
	private string SignIsTime = string.Empty;

    private long updateTime;

	/// <summary>
	/// Set only by the "S_HasVideo" or "S_HasInterstitial" handlers. Until one of them fires it
	/// stays empty, so DoubleGetSign takes the interstitial branch.
	/// </summary>
	private string AdsType = string.Empty;

    /// <summary>
    /// 翻倍领取
    /// </summary>
	public void DoubleGetSign()
	{
		// In the video branch nothing is granted here. The doubled reward comes later, when
		// "S_VideoBack" with "signin" calls GetSignOk with addition 2.
		if(AdsType == "Video")
		{
			Saver.ShowVideo("signin");
		}
		else
		{
			// The interstitial branch grants no reward here. It only shows the ad plus a tip
			// popup, which is destroyed after 2 seconds.
			Saver.ShowInterstitial("signin");
			GameObject obj = Instantiate(Resources.Load("Prefabs/Animation/GetResAnim")) as GameObject;
			GetResAnimArgs args = new GetResAnimArgs();
			args.tipsInfo = "点击广告才能获得奖励哦";
			obj.GetComponent<GetResAnim>().Init(args);
			obj.transform.SetParent(gameObject.transform);
			obj.transform.localPosition = new Vector3(0,50,0);
			obj.transform.localScale = Vector3.one;
            Destroy(obj, 2f);
        }
	}

    public override string Name
    {
        get { return "V_UISign"; }
    }

    private void Update()
    {
    }

    /// <summary>
    /// 根据签到天数加载显示
    /// </summary>
    private void loadSign()
    {
        // Hidden on every load, and shown again only when an ad-availability event for "signin"
        // arrives.
        btn_DoubleGet.SetActive(false);
        // Used as the number of days already claimed. For example, with 2 claimed and SignIsTime
        // "true", indices 0 and 1 show their check marks, index 2 is enabled and pulsing, and
        // indices 3 to 6 stay unchecked and disabled.
        m_day = Saver.GetSignIn();
        for (int i = 0; i < btn_Sign.Length; i++)
        {
            int day = i + 1;
            // Clearing listeners first keeps repeated Show calls from stacking handlers. The copy
            // into the local day gives each closure its own value; capturing i would give every
            // button the final loop value.
            btn_Sign[i].onClick.RemoveAllListeners();
            btn_Sign[i].onClick.AddListener(delegate { GetSignOk(day, 1); });
            // Every button starts disabled; only the current unclaimed day is re-enabled below.
            btn_Sign[i].enabled = false;
            if (m_day <= i)
            {
                img_SignsOk[i].SetActive(false);
                if (m_day == i && SignIsTime == "true")
                {
                    btn_Sign[i].enabled = true;
                    // An endless yoyo pulse. It is stopped by DOKill in GetSignOk or Hide.
                    btn_Sign[i].transform.DOScale(1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
                    img_SignsOk[i].SetActive(false);
                }
            }
            else
            {
                img_SignsOk[i].SetActive(true);
            }
        }

        if (SignIsTime == "true")
        {
			Saver.CheckHasAwardAds("signin");
            btn_Get.GetComponent<Button>().enabled = true;
            btn_Get.GetComponent<Image>().overrideSprite = Resources.Load("Res/Button/bt_maincoins", typeof(Sprite)) as Sprite;
        }
        else
        {
            btn_Get.GetComponent<Button>().enabled = false;
            btn_Get.GetComponent<Image>().overrideSprite = Resources.Load("Res/Button/bt_diban", typeof(Sprite)) as Sprite;
            btn_DoubleGet.SetActive(false);
        }
    }

    /// <summary>
    /// 点击领取
    /// </summary>
    public void GetSignAward()
    {
        // The next day to claim is one past the claimed count, so 3 claimed days yields day 4.
        int day = Saver.GetSignIn() + 1;
        GetSignOk(day, 1);
    }

    /// <summary>
    /// 确定领取
    /// </summary>
    /// <param name="day"></param>
    public void GetSignOk(int day, int addition)
    {
        // Grants the day's currency times addition and marks that day done. It then plays the
        // reward animation and persists both the new day count and the closed claim flag.
        Singleton<Game>.Instance.Sound.PlayEffect("button");

        int finalAward = 0;
        Sprite img_coins = null;

        // For example, day 3 with addition 2 adds 100 diamonds and shows "100". A day outside 1 to
        // 7 adds nothing and leaves finalAward at 0, but the indexing below still needs 1 <= day
        // <= btn_Sign.Length.
        switch (day)
        {
            case 1:
                Saver.SetGolds(Saver.GetGolds() + 500 * addition);
                img_coins = Resources.Load("Res/ShopUI/shop_gold_0", typeof(Sprite)) as Sprite;
                finalAward = 500 * addition;
                break;
            case 2:
                Saver.SetGolds(Saver.GetGolds() + 1000 * addition);
                img_coins = Resources.Load("Res/ShopUI/shop_gold_1", typeof(Sprite)) as Sprite;
                finalAward = 1000 * addition;
                break;
            case 3:
                Saver.SetDiams(Saver.GetDiams() + 50 * addition);
                img_coins = Resources.Load("Res/ShopUI/shop_gem_0", typeof(Sprite)) as Sprite;
                finalAward = 50 * addition;
                break;
            case 4:
                Saver.SetGolds(Saver.GetGolds() + 2000 * addition);
                img_coins = Resources.Load("Res/ShopUI/shop_gold_2", typeof(Sprite)) as Sprite;
                finalAward = 2000 * addition;
                break;
            case 5:
                Saver.SetGolds(Saver.GetGolds() + 3000 * addition);
                img_coins = Resources.Load("Res/ShopUI/shop_icon_0_4", typeof(Sprite)) as Sprite;
                finalAward = 3000 * addition;
                break;
            case 6:
                Saver.SetDiams(Saver.GetDiams() + 100 * addition);
                img_coins = Resources.Load("Res/ShopUI/shop_gem_1", typeof(Sprite)) as Sprite;
                finalAward = 100 * addition;
                break;
            case 7:
                Saver.SetDiams(Saver.GetDiams() + 488 * addition);
                img_coins = Resources.Load("Res/ShopUI/shop_gem_3", typeof(Sprite)) as Sprite;
                finalAward = 488 * addition;
                break;
        }
        img_SignsOk[day - 1].SetActive(true);
        btn_Sign[day - 1].enabled = false;
        // Kills the pulse tween and resets scale, because a killed yoyo can leave the button
        // mid-scale.
        btn_Sign[day - 1].transform.DOKill();
        btn_Sign[day - 1].transform.localScale = Vector3.one;
        GameObject obj = Instantiate(Resources.Load("Prefabs/Animation/GetAnimation")) as GameObject;
        GetAnimationArgs args = new GetAnimationArgs();
        args.img_coins = img_coins;
        args.num = finalAward.ToString();
        obj.GetComponent<GetAnimation>().Init(args);
        obj.transform.SetParent(gameObject.transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        Destroy(obj, 1.5f);
        // Saving SignIsTime as "false" keeps the buttons disabled on the next Show until Saver
        // reports "true" again.
        Saver.SetSignIn(day);
        SignIsTime = "false";
        btn_Get.GetComponent<Button>().enabled = false;
        btn_DoubleGet.SetActive(false);
        btn_Get.GetComponent<Image>().overrideSprite = Resources.Load("Res/Button/bt_diban", typeof(Sprite)) as Sprite;
        Saver.SetSignIsTime(SignIsTime);
        SendEvent("E_SignTips");
    }

    public void Show()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");

        gameObject.SetActive(true);
        // Show reads both values from Saver before loadSign, because loadSign depends on
        // SignIsTime.
        updateTime = long.Parse(Saver.GetUpdateTime());
        SignIsTime = Saver.GetSignIsTime();
        loadSign();
    }

    public void Hide()
    {   
		Singleton<Game>.Instance.Sound.PlayEffect("button");

        // m_day equals the array length once all days are claimed; in that case there is no
        // pulsing button, and this guard avoids an out-of-range index.
        if (m_day < btn_Sign.Length)
        {
            btn_Sign[m_day].transform.DOKill();
        }
        gameObject.SetActive(false);
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UISign");
        AttentionEvents.Add("S_HasVideo");
		AttentionEvents.Add("S_VideoBack");
		AttentionEvents.Add("S_HasInterstitial");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UISign");
		AttentionEvents.Remove("S_HasVideo");
		AttentionEvents.Remove("S_VideoBack");
		AttentionEvents.Remove("S_HasInterstitial");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UISign":
                // The same event both opens and closes the panel, depending on whether it is
                // active.
                if (this.gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
                break;
			case "S_HasVideo":
				string hasvideo = data.ToString();
				// Ad events carry a placement string, and any placement other than "signin" is
				// ignored.
				if(hasvideo != "signin")
				{
					return;
				}
				AdsType = "Video";
				btn_DoubleGet.SetActive(true);
				break;
			case "S_HasInterstitial":
				string hasInter = data.ToString();
				if(hasInter != "signin")
				{
					return;
				}
				AdsType = "Interstitial";
				btn_DoubleGet.SetActive(true);
				break;
			case "S_VideoBack":
				string stringResult = data.ToString();
				if (stringResult != "signin")
				{
					return;
				}
				// Uses the same next-day rule as GetSignAward, but with the reward doubled.
				int day = Saver.GetSignIn() + 1;
				GetSignOk(day, 2);
				break;
        }
    }
}
