/*
 * Shows the level-complete panel. Show freezes Time.timeScale, opens a banner and calls PassInfo.
 * PassInfo rates the level time into 0 to 3 stars, works out the extra diamonds for a better star
 * rating, stores star and record data, and starts a coroutine. That coroutine uses real time to
 * reveal the cups, then the gold earned since the stored "TempGolds" baseline, then the diamonds,
 * and finally the exit button. Retry and Exit restore the time scale and load another scene; Retry
 * also saves a new gold baseline first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIWin : View
{
    private GameModel m_GameModel;
    public Image[] cups;
    public Text txt_UsedTime;
    public Text txt_timeInfo;
    public Text txt_goidsNum;
    public Text txt_diansNum;
    public GameObject stars;
    public GameObject btn_Exit;
    public GameObject newRecord;
    /// <summary>
    /// Star rating from PassInfo. It sets the number of cups shown and the length of the
    /// coroutine's second wait.
    /// </summary>
    private int star;
    /// <summary>
    /// Computed in PassInfo but only added to the player's diamonds when WinStar reveals it.
    /// </summary>
    private int diamsNum;
    private bool IsPlayWinStar;

    public void Retry()
    {
        Hide();
        Time.timeScale = 1;
        // Records the current golds, so the gold shown after the next win is the golds earned
        // during that run.
        PlayerPrefs.SetInt("TempGolds", Saver.GetGolds());
        Singleton<Game>.Instance.LoadScene(3);
    }

    public void Exit()
    {
        Hide();
        Time.timeScale = 1;

        Singleton<Game>.Instance.LoadScene(2);
    }

    public override string Name
    {
        get
        {
            return "V_UIWin";
        }
    }

    #region 显示原因
    private void PassInfo()
    {
        m_GameModel = GetModel<GameModel>();
        int passLevelIndex = m_GameModel.PlayLevelIndex;
        // Star thresholds come from LevelInfo at PlayLevelIndex + 1, and the gem award uses the
        // same offset.
        int funcOneStarTime = Singleton<Game>.Instance.StaticData.LevelInfo[passLevelIndex + 1].oneStarTime;
        int funcTwoStarTime = Singleton<Game>.Instance.StaticData.LevelInfo[passLevelIndex + 1].twoStarTime;
        int funcThreeStarTime = Singleton<Game>.Instance.StaticData.LevelInfo[passLevelIndex + 1].threeStarTime;
        txt_UsedTime.text = ":" + m_GameModel.GameTime + "秒";
        txt_timeInfo.text = ":" + funcThreeStarTime + "秒";
        // The checks run from slowest to fastest, so the last threshold met wins; this assumes
        // threeStarTime <= twoStarTime <= oneStarTime. With thresholds 60, 40 and 30, a time of 35
        // seconds gives 2 stars.
        if (m_GameModel.GameTime <= funcOneStarTime)
        {
            star = 1;
        }
        if (m_GameModel.GameTime <= funcTwoStarTime)
        {
            star = 2;
        }
        if (m_GameModel.GameTime <= funcThreeStarTime)
        {
            star = 3;
        }
        // The coroutine waits 0.4 s of real time before it reads diamsNum, so the gem calculation
        // below finishes first.
        StartCoroutine(HideLabel(0.4f));
        //钻石奖励
        if (star > Saver.GetPassStar(passLevelIndex))
        {
            int gemAward = Singleton<Game>.Instance.StaticData.LevelInfo[m_GameModel.PlayLevelIndex + 1].awardGem;
            // With gemAward 100, the payouts for old to new stars are: 0 to 1 gives 25, 0 to 2
            // gives 50, 0 to 3 gives 100, 1 to 2 gives 25, 1 to 3 gives 75, and 2 to 3 gives 50.
            // Integer division rounds down, so gemAward 10 gives a quarter of 2 and a half of 5.
            switch (Saver.GetPassStar(passLevelIndex))
            {
                case 0:
                    switch (star)
                    {
                        case 1:
                            diamsNum = gemAward / 4;
                            break;
                        case 2:
                            diamsNum = gemAward / 2;
                            break;
                        case 3:
                            diamsNum = gemAward;
                            break;
                    }
                    break;
                case 1:
                    switch (star)
                    {
                        case 2:
                            diamsNum = gemAward / 2 - gemAward / 4;
                            break;
                        case 3:
                            diamsNum = gemAward - gemAward / 4;
                            break;
                    }
                    break;
                case 2:
                    switch (star)
                    {
                        case 3:
                            diamsNum = gemAward - gemAward / 2;
                            break;
                    }
                    break;
            }
            // Raises the overall star total by the improvement alone: going from 1 to 3 stars adds
            // 2.
            Saver.SetPassAllStar(Saver.GetPassAllStar() + star - Saver.GetPassStar(passLevelIndex));
            Saver.SetPassStar(passLevelIndex, star);
        }
        //时间记录
        if (Saver.GetRecord(passLevelIndex) == 0)
        {
            Saver.SetRecord(passLevelIndex, m_GameModel.GameTime);
            newRecord.SetActive(true);
        }
        else if (m_GameModel.GameTime < Saver.GetRecord(passLevelIndex))
        {
            Saver.SetRecord(passLevelIndex, m_GameModel.GameTime);
            newRecord.SetActive(true);
        }

        if (passLevelIndex == 5)
        {
            Saver.IsShowComment();
        }
    }
    #endregion

    IEnumerator HideLabel(float waitTime)
    {
        // realtimeSinceStartup keeps advancing while Show holds Time.timeScale at 0, which
        // scaled-time waits would not do.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + waitTime)
            yield return null;

        WinStar();
        // With star 2, WinStar runs at 0.4 s and the exit button appears at 0.4 + 2 * 0.4 = 1.2 s.
        while (Time.realtimeSinceStartup < start + waitTime + star * 0.4f)
            yield return null;

        btn_Exit.SetActive(true);
    }

    private void WinStar()
    {
        float delay = 0f;
        // Loops star + 2 times: first the cups (i < star), then the gold label (i == star), then
        // the diamond label (i == star + 1). With star 2, reveals start at 0, 0.4, 0.8 and 1.2 s.
        for (int i = 0; i <= star + 1; i++)
        {
            if (i<star)
            {
                cups[i].gameObject.SetActive(true);
                // SetUpdate(true) makes these tweens run regardless of the frozen time scale.
                cups[i].GetComponent<Image>().DOFade(0,0.5f).From().SetDelay(delay).SetUpdate(true);
                cups[i].transform.localScale = new Vector3(5, 5, 5);
                cups[i].transform.DOScale(new Vector2(0.9f, 0.9f), 0.2f).SetEase(Ease.InOutSine).SetDelay(delay).SetUpdate(true);
                cups[i].transform.DOScale(new Vector2(1.1f, 1.1f), 0.06f).SetEase(Ease.OutSine).SetDelay(delay + 0.2f).SetUpdate(true);
                cups[i].transform.DOScale(new Vector2(1f, 1f), 0.05f).SetEase(Ease.OutSine).SetDelay(delay + 0.26f).SetUpdate(true);
            }
            else if (i == star)
            {
                txt_goidsNum.gameObject.SetActive(true);
                // Gold earned equals current golds minus the baseline saved before the run. The
                // same amount also goes into achievement progress 5.
                int goldsAward = Saver.GetGolds() - PlayerPrefs.GetInt("TempGolds");
                txt_goidsNum.text = goldsAward.ToString();
                Saver.SetAchieveProgress(5, Saver.GetAchieveProgress(5) + goldsAward);
                txt_goidsNum.GetComponent<Text>().DOFade(0, 0.5f).From().SetDelay(delay).SetUpdate(true);
                txt_goidsNum.transform.localScale = new Vector3(5, 5, 5);
                txt_goidsNum.transform.DOScale(new Vector2(0.9f, 0.9f), 0.2f).SetEase(Ease.InOutSine).SetDelay(delay).SetUpdate(true);
                txt_goidsNum.transform.DOScale(new Vector2(1.1f, 1.1f), 0.06f).SetEase(Ease.OutSine).SetDelay(delay + 0.2f).SetUpdate(true);
                txt_goidsNum.transform.DOScale(new Vector2(1f, 1f), 0.05f).SetEase(Ease.OutSine).SetDelay(delay + 0.26f).SetUpdate(true);
            }
            else
            {
                if (diamsNum > 0)
                {
                    txt_diansNum.gameObject.SetActive(true);
                    txt_diansNum.text = diamsNum.ToString();
                    // The diamonds are credited here, at reveal time, not in PassInfo.
                    Saver.SetDiams(Saver.GetDiams() + diamsNum);
                    txt_diansNum.GetComponent<Text>().DOFade(0, 0.5f).From().SetDelay(delay).SetUpdate(true);
                    txt_diansNum.transform.localScale = new Vector3(5, 5, 5);
                    txt_diansNum.transform.DOScale(new Vector2(0.9f, 0.9f), 0.2f).SetEase(Ease.InOutSine).SetDelay(delay).SetUpdate(true);
                    txt_diansNum.transform.DOScale(new Vector2(1.1f, 1.1f), 0.06f).SetEase(Ease.OutSine).SetDelay(delay+0.2f).SetUpdate(true);
                    txt_diansNum.transform.DOScale(new Vector2(1f, 1f), 0.05f).SetEase(Ease.OutSine).SetDelay(delay + 0.26f).SetUpdate(true); 
                }
            }
            // Each reveal starts 0.4 s after the previous one.
            delay = delay + 0.4f;
        }
    }

    public void Show()
    {
        // Time is frozen before PassInfo so the reveal timing relies on real time only.
        Time.timeScale = 0;
        gameObject.SetActive(true);
        Saver.ShowBanner("success");
        PassInfo();
    }

    public void Hide()
    {
        // Closes the banner that Show opened and unfreezes time.
        Saver.CloseBanner();
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIWin");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIWin");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UIWin":
                // The same event opens the panel or closes it, depending on whether it is active.
                if (this.gameObject.activeSelf)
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
