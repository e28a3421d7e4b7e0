/*
 * Turns string callbacks into SendEvent broadcasts for the rest of the game. Each public method
 * logs, parses its argument where a number is needed, and sends a named S_ event that other views
 * handle, such as S_GetGift in MenuTools. It registers no events and its HandleEvent is empty, so
 * it only sends. Start keeps its object alive across scene loads.
 */
using UnityEngine;

public class SDKInteractive : View
{
    /// <summary>
    /// Routes a pay key: 1 to 8 go out as S_BuyDiams, and 9 and 10 go out as S_GetGift for
    /// MenuTools.GetGiftBack. Keys 11 and 12, and any other number, send nothing. A non-numeric
    /// string makes int.Parse throw before anything is sent.
    /// </summary>
    public void BuyDiams(string TempPayKey)
    {

        int payKey = int.Parse(TempPayKey);
        switch (payKey)
        {
            // 金币
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                SendEvent("S_BuyDiams", payKey);
                break;

            // 付费礼包 
            case 9:
            case 10:
                SendEvent("S_GetGift", payKey);
                break;

            // unlock all
            case 11:
            case 12:
                break;

        } 
    }

    public void PayError()
    {
        Debug.Log("----------------------------PayError   :");
        SendEvent("S_PayError");
    }

    /// <summary>
    /// The numeric award is sent as S_RedeemCode. A non-numeric string throws in int.Parse, and no
    /// event goes out.
    /// </summary>
    public void GetRedeemCode(string resId)
    {
        Debug.Log("----------------------------GetResId   :" + resId);
        int codeAward = int.Parse(resId);
        SendEvent("S_RedeemCode", codeAward);
        Debug.Log("----------------------------GetResId  ?");
    }
    public void GetRedeemCodeErr(string str)
    {
        Debug.Log("----------------------------GetResIdErr  :" + str);
        SendEvent("S_RedeemCodeErr", str);

    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void OpenQuit()
    {
        Debug.Log("---------- OpenQuit");
        Application.Quit();
    }
    public void ShowAdTip()
    {
        SendEvent("S_RemoveadAds");
        Debug.Log("-----------ShowAdTip");
    }

    public void ShowComment()
    {
        SendEvent("S_GoodComment");
        Debug.Log("-----------Show good Comment");

    }

    public void HideComment()
    {

    }


    /// <summary>
    /// The parsed value reaches MenuTools as S_CommentBack, where only values of 1 or more grant a
    /// reward.
    /// </summary>
    public void CommentBack(string resId)
    {
        Debug.Log("-----------Comment Back ,good Comment Award  :" + resId);
        int codeAward = int.Parse(resId);
        SendEvent("S_CommentBack", codeAward);
    }


    public void PayClose()
    {
        Debug.Log("-------------Can not Pay");
        SendEvent("S_PayClose");
    }

    public void OpenAboutUs()
    {
        Debug.Log("-------------Open About Us");
        SendEvent("S_OpenAboutUs");
    }

    public void ShowQQQun()
    {
        Debug.Log("------------------------show QQ qun");
    }


    public void HasVideo(string sAresAdEventStr)
    {
        SendEvent("S_HasVideo", sAresAdEventStr);
        Debug.Log("----------------------------Has Video" + sAresAdEventStr);
    }
    public void HasInterstitial( string sAresAdEventStr)
    {
        SendEvent("S_HasInterstitial", sAresAdEventStr);
        Debug.Log("----------------------------Has Interstitial" + sAresAdEventStr);

    }
    public void NoAwardAds( string sAresAdEventStr)
    {
        SendEvent("S_NoAwardAds", sAresAdEventStr);
        Debug.Log("----------------------------No AwardAds" + sAresAdEventStr);

    }

    public void ResultVideo(string sAresAdEventStr)
    {
        Debug.Log("----------------------------ResultVideoAward");
    
    }

    public void VideoBack(string sAresAdEventStr)
    {
        Debug.Log("----------------------------Result Call Back");
        SendEvent("S_VideoBack",sAresAdEventStr);
    }
   

    public void VersionName(string version)
    {
    
        this.SendEvent("S_VersionName",version);
    }


    public override string Name
    {
        get
        {
            return Consts.V_SDKInteractive;
        }
    }
    void Start()
    {
        // Keeps this object through LoadScene calls, so its methods stay on a live object after
        // the scene changes.
        DontDestroyOnLoad(this.gameObject);
    }


    public override void RegisterEvents()
    {

    }

    public override void UnRegisterEvents()
    {

    }
    public override void HandleEvent(string eventName, object data)
    {

    }

}
