/*
 * About view of the start scene: E_AboutUs toggles it, and S_OpenAboutUs only opens it. Showing
 * the view asks Saver for the version name, which comes back through the S_VersionName event and
 * is then written into txt_Version. The text may therefore update after the view appears. The QQ
 * and email buttons hand over to Saver after the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关于我们
/// </summary>
public class UIAboutUs : View
{
    public Text txt_Version;

    public override string Name
    {
        get { return Consts.V_AboutUs; }
    }

    public void OnClickQQ()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        Saver.SkipQQChat();
    }

    public void OnClickEmail()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        Saver.SkipEmail();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // 版本名由 S_VersionName 返回
        Saver.GetVersionName();
    }

    // 关闭
    public void Hide()
    {
        // Closing through E_AboutUs also plays the button sound, since it goes through this
        // method.
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        gameObject.SetActive(false);
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add(Consts.E_AboutUs);
        AttentionEvents.Add(Consts.S_OpenAboutUs);
        AttentionEvents.Add(Consts.S_VersionName);
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove(Consts.E_AboutUs);
        AttentionEvents.Remove(Consts.S_OpenAboutUs);
        AttentionEvents.Remove(Consts.S_VersionName);
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case Consts.E_AboutUs:
                if (gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
                break;
            case Consts.S_OpenAboutUs:
                Show();
                break;
            case Consts.S_VersionName:
                // Whatever the event carries is shown through ToString, and null data throws here.
                txt_Version.text = data.ToString();
                break;
        }
    }
}
