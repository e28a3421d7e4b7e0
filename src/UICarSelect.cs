/*
 * Car selection view of the menu. E_UICarSelect toggles it, E_CloseUI only hides it, E_UpdataCions
 * refreshes the coin and diamond counts, and E_AchieveTips refreshes the achievement mark. Show
 * refreshes the coins, diamonds, star total and mark, then asks the ButtonScrollRect below it to
 * update. Back and Next hide the view and send an event that opens map select or the upgrade
 * panel, without passing any data.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 车辆选择界面，车辆翻页由子物体上的 ButtonScrollRect 完成
/// </summary>
public class UICarSelect : View
{
    public Text coinsTXT, diamsTXT, starTXT;
    public GameObject tips;

    public override string Name
    {
        get { return Consts.V_UICarSelect; }
    }

    public void OnClickBack()
    {
        Hide();
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        SendEvent(Consts.E_UIMapSelect);
    }

    // 升级当前展示的车辆
    public void OnClickNext()
    {
        Hide();
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        SendEvent(Consts.E_UIUpgrade);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // scienceNum turns the counts into display text.
        coinsTXT.text = Saver.scienceNum(Saver.GetGolds());
        diamsTXT.text = Saver.scienceNum(Saver.GetDiams());
        starTXT.text = Saver.GetPassAllStar().ToString();
        tips.SetActive(Saver.AchieveTips());
        // Scenes puts this ButtonScrollRect on the CarScroll child.
        GetComponentInChildren<ButtonScrollRect>().UpdateUI();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add(Consts.E_UICarSelect);
        AttentionEvents.Add(Consts.E_UpdataCions);
        AttentionEvents.Add(Consts.E_AchieveTips);
        AttentionEvents.Add(Consts.E_CloseUI);
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove(Consts.E_UICarSelect);
        AttentionEvents.Remove(Consts.E_UpdataCions);
        AttentionEvents.Remove(Consts.E_AchieveTips);
        AttentionEvents.Remove(Consts.E_CloseUI);
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case Consts.E_UICarSelect:
                if (gameObject.activeSelf)
                    Hide();
                else
                    Show();
                break;
            // Only the counters refresh here, so the star total keeps its value from the last
            // Show.
            case Consts.E_UpdataCions:
                coinsTXT.text = Saver.scienceNum(Saver.GetGolds());
                diamsTXT.text = Saver.scienceNum(Saver.GetDiams());
                break;
            case Consts.E_AchieveTips:
                tips.SetActive(Saver.AchieveTips());
                break;
            case Consts.E_CloseUI:
                if (gameObject.activeSelf)
                    Hide();
                break;
        }
    }
}
