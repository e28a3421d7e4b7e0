/*
 * Start-screen buttons: each plays the button sound, except sign-in, whose panel plays its own,
 * then either loads scene 2 or sends an event that another view handles for settings, sign-in,
 * redeem code or about-us.
 */
using UnityEngine;

/// <summary>
/// 开始界面
/// </summary>
public class UIStart : View
{
    public override string Name
    {
        get { return Consts.V_Start; }
    }

    // 开始游戏，进入菜单场景
    public void OnClickStart()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        Singleton<Game>.Instance.LoadScene(2);
    }

    // 设置
    public void OnClickSettings()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        SendEvent(Consts.E_Pause);
    }

    // 签到（签到界面自己播放按钮音效）
    public void OnClickSign()
    {
        SendEvent(Consts.E_UISign);
    }

    // 兑换码
    public void OnClickRedeemCode()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        SendEvent(Consts.V_UIRedeemCode);
    }

    // 关于我们
    public void OnClickAboutUs()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        SendEvent(Consts.E_AboutUs);
    }

    /// <summary>
    /// Handles no event itself.
    /// </summary>
    public override void HandleEvent(string eventName, object data)
    {
    }
}
