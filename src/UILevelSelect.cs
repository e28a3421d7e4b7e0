/*
 * Builds a level-select panel with twelve level buttons for the currently selected map, and shows
 * coin, diamond and star totals read from Saver. Show must fetch the GameModel before calling
 * LevelInfo, because LevelInfo reads LevelProgress to decide which buttons are locked and which
 * one pulses. Hide destroys the generated buttons, so every Show rebuilds them. The panel toggles
 * on "E_UILevelSelect", closes on "E_CloseUI", and refreshes the currency text or the tips marker
 * on their own events. Choosing a level sends "E_StartLevel" with the chosen index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UILevelSelect : View
{
    public GameObject LevelPre;
    /// <summary>
    /// LevelInfo needs at least three parents here: slots 0-2 go under the first, 3-6 under the
    /// second and 7-11 under the third.
    /// </summary>
    public Transform[] LvItems;
    public Text coinsTXT, diamsTXT, starTXT;
    public GameObject tips;
    public override string Name
    {
        get { return "V_LevelSelect"; }
    }
    private GameModel m_GameModel;
    /// <summary>
    /// Read from the saved "MapSelect" value; each map owns a block of twelve consecutive level
    /// indices.
    /// </summary>
    private int MapId;

    private void LevelInfo()
    {
        coinsTXT.text = Saver.scienceNum(Saver.GetGolds());
        diamsTXT.text = Saver.scienceNum(Saver.GetDiams());
        starTXT.text = Saver.GetPassAllStar().ToString();
        MapId = Saver.GetSelect("MapSelect");
        for (int i = 0; i < 12; i++)
        {
            // Global index is slot plus twelve times the map, e.g. map 2, slot 5 gives 29.
            int currentLevelIndex = i + 12 * MapId;
            GameObject levelInstance = Instantiate(LevelPre);
            LevelPre level = new LevelPre();
            level.LevelID = currentLevelIndex;
            // Unlocked means every index up to one past LevelProgress, e.g. LevelProgress 4
            // unlocks indices 0 to 5 and locks the rest.
            bool bEnable = i + 12 * MapId <= m_GameModel.LevelProgress + 1;
            level.IsLocked = !(bEnable);
            level.PassStarNum = Saver.GetPassStar(currentLevelIndex);
            levelInstance.GetComponent<LevelPreUI>().DataBind(level);
            levelInstance.GetComponent<Button>().onClick.RemoveAllListeners();
            // The lambda captures currentLevelIndex, which is declared inside the loop so each
            // button keeps its own value; capturing i would give every button the value after the
            // loop ends.
            levelInstance.GetComponent<Button>().onClick.AddListener(() =>
             {
                 SelectCurrent(currentLevelIndex);
             });
            if (i <= 2)
            {
                levelInstance.GetComponent<Transform>().SetParent(LvItems[0]);
            }
            if (i > 2 && i <= 6)
            {
                levelInstance.GetComponent<Transform>().SetParent(LvItems[1]);
            }
            if (i > 6 && i <= 11)
            {
                levelInstance.GetComponent<Transform>().SetParent(LvItems[2]);
            }
            // SetParent keeps the world transform by default, so local position and scale are
            // reset to place the item at its parent's origin at normal size.
            levelInstance.GetComponent<Transform>().localPosition = Vector3.zero;
            levelInstance.GetComponent<Transform>().localScale = Vector3.one;
            // Only the next unplayed level pulses, growing to 1.1 over 0.6 seconds and back,
            // looping without end.
            if (currentLevelIndex == m_GameModel.LevelProgress + 1)
            {
                levelInstance.transform.DOScale(1.1f, 0.6f).SetLoops(-1, LoopType.Yoyo);
            }

        }
        tips.SetActive(Saver.AchieveTips());     
    }
    public void OnClickBack()
    {
        Hide();
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        SendEvent("E_UICarSelect", null);
    }
    public void SelectCurrent(int id)
    {
        Debug.Log("----------------Start Game");
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        LevelStartArgs args = new LevelStartArgs
        {
            LevelIndex = id
        };
        SendEvent("E_StartLevel", args);
    }
    /// <summary>
    /// Starts the same level that LevelInfo marks with the pulse, one past LevelProgress.
    /// </summary>
    public void OnClickGoOn()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        LevelStartArgs args = new LevelStartArgs
        {
            LevelIndex = m_GameModel.LevelProgress + 1
        };
        SendEvent("E_StartLevel", args);
    }
    /// <summary>
    /// Destroy only takes effect at the end of the frame, so childCount and the child indices stay
    /// stable and this forward loop reaches every child.
    /// </summary>
    private void DestroyLevelItems()
    {
        for (int i = 0; i < LvItems.Length; i++)
        {
            for (int j = 0; j < LvItems[i].transform.childCount; j++)
            {
                Destroy(LvItems[i].transform.GetChild(j).gameObject);
            }
        }
    }
    public void Show()
    {
        // Must come before LevelInfo, which dereferences m_GameModel.
        m_GameModel = GetModel<GameModel>();     

        LevelInfo();

        gameObject.SetActive(true);
    }
    public void Hide()
    {
        DestroyLevelItems();
        gameObject.SetActive(false);
    }
    #region 游戏事件
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UILevelSelect");
        AttentionEvents.Add("E_UpdataCions");
        AttentionEvents.Add("E_AchieveTips");
        AttentionEvents.Add("E_CloseUI");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UILevelSelect");
        AttentionEvents.Remove("E_UpdataCions");
        AttentionEvents.Remove("E_AchieveTips");
        AttentionEvents.Remove("E_CloseUI");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UILevelSelect":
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
                coinsTXT.text = Saver.scienceNum(Saver.GetGolds());
                diamsTXT.text = Saver.scienceNum(Saver.GetDiams());
                break;
            case "E_AchieveTips":
                tips.SetActive(Saver.AchieveTips());
                break;
            case "E_CloseUI":
                if (gameObject.activeSelf)
                {
                    Hide();
                }
                break;
        }
    }

    #endregion
}
