/*
 * Level-failed panel: each E_UILost event toggles it. Showing it pauses the game (timeScale 0) and
 * opens a banner; hiding it closes the banner and resumes time. Retry reports the failed level
 * index to Saver, stores Saver's gold count under TempGolds and loads scene 3, while Exit loads
 * scene 2.
 */
using UnityEngine;

/// <summary>
/// 关卡失败界面
/// </summary>
public class UILost : View
{
    public override string Name
    {
        get { return Consts.V_UILost; }
    }

    public void Retry()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        // Hide comes before the load because timeScale is global and would otherwise stay at 0 in
        // the next scene.
        Hide();
        // 通知原生端：失败后重新开始
        Saver.FailLevel(GetModel<GameModel>().PlayLevelIndex.ToString());
        PlayerPrefs.SetInt("TempGolds", Saver.GetGolds());
        Singleton<Game>.Instance.LoadScene(3);
    }

    public void Exit()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        Hide();
        Singleton<Game>.Instance.LoadScene(2);
    }

    public void Show()
    {
        // 暂停游戏，Hide 恢复
        Time.timeScale = 0;
        gameObject.SetActive(true);
        Saver.ShowBanner(Consts.PAGE_FAIL);
    }

    public void Hide()
    {
        Saver.CloseBanner();
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add(Consts.E_UILost);
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove(Consts.E_UILost);
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case Consts.E_UILost:
                if (gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
                break;
        }
    }
}
