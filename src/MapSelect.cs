/*
 * Map-selection panel that shows or hides itself on an event, fills the coin, diamond and star
 * counters from Saver, and locks or unlocks each map entry by saved progress. Show refreshes
 * everything through MapInfo. Picking a map saves the choice, raises the car-selection event and
 * hides the panel. A newly reachable map plays a one-time unlock animation, recorded in
 * PlayerPrefs so later visits unlock it at once. Other events refresh the currency text or the
 * tips badge, or close the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapSelect : View
{
    /// <summary>
    /// Stored per map once its unlock animation has finished; any other stored value, including the
    /// default 0, means the animation is still owed.
    /// </summary>
    private const int MAP_ANIMATION_PLAY = 3;

    public GameObject[] ItemType_obj;
    public GameObject[] Locks;
    public Text coinsTXT;
    public Text diamsTXT;
    public Text starTXT;
    public GameObject tips;
    private GameModel m_GameModel;
    private int m_MapIndex = 0;

    public void SelectCurrent(int id)
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        Saver.SetSelect("MapSelect", id);
        SendEvent("E_UICarSelect");
        Hide();
    }

    public void OnClickSign() {
        SendEvent("E_UISign");
    }

    public override string Name
    {
        get { return "V_MapSelect"; }
    }

    void Start()
    {

    }

    // particle animation
    IEnumerator LockAnimation(int i)
    {
        // The lock hides at 0.7s and the button enables at 1.2s, the same moment MapInfo destroys
        // the effect.
        yield return new WaitForSeconds(0.7f);
        Locks[i].SetActive(false);
        yield return new WaitForSeconds(0.5f);
        ItemType_obj[i].GetComponent<Button>().enabled = true;
        // If the panel is hidden before this runs, Unity stops the coroutine, the marker is not
        // saved and the animation plays again on the next Show.
        PlayerPrefs.SetInt("MapLockAnimation" + i, MAP_ANIMATION_PLAY);
    }

    // Map unlock state
    void MapInfo()
    {
        // Gold
        coinsTXT.text = Saver.scienceNum(Saver.GetGolds());
        diamsTXT.text = Saver.scienceNum(Saver.GetDiams());

        starTXT.text = Saver.GetPassAllStar().ToString();
        // Locks is indexed in step with ItemType_obj, so it needs at least as many entries.
        for (int i = 0; i < ItemType_obj.Length; i++)
        {
            // First lock
            Locks[i].SetActive(true);
            // Every entry is relocked first, so entries beyond the saved progress stay locked on
            // each refresh.
            ItemType_obj[i].GetComponent<Button>().enabled = false;
            if (i == 0)
            {
                Locks[i].SetActive(false);
                ItemType_obj[i].GetComponent<Button>().enabled = true;
            }
            else
            {
                // Unlocked by map progress
                if (i <= Saver.GetMapProgress())
                {
                    // Whether to play the animation

                    if (PlayerPrefs.GetInt("MapLockAnimation" + i, 0) != MAP_ANIMATION_PLAY)
                    {
                        GameObject lightPrint = Instantiate(Resources.Load("Prefabs/Animation/MapLockAnimation")) as GameObject;
                        lightPrint.transform.SetParent(ItemType_obj[i].transform);
                        lightPrint.transform.localPosition = new Vector3(0, -24, 0);
                        lightPrint.transform.localScale = new Vector3(65, 65, 65);
                        // The button stays disabled until the coroutine enables it.
                        StartCoroutine(LockAnimation(i));
                        Destroy(lightPrint, 1.2f);
                    }
                    else
                    {
                        Locks[i].SetActive(false);
                        ItemType_obj[i].GetComponent<Button>().enabled = true;
                    }
                }
            }
        }
        tips.SetActive(Saver.AchieveTips());
    }

    public void Show()
    {
        m_GameModel = GetModel<GameModel>();
        gameObject.SetActive(true);
        MapInfo();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIMapSelect");
        AttentionEvents.Add("E_UpdataCions");
        AttentionEvents.Add("E_AchieveTips");
        AttentionEvents.Add("E_CloseUI");
    }
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIMapSelect");
        AttentionEvents.Remove("E_UpdataCions");
        AttentionEvents.Remove("E_AchieveTips");
        AttentionEvents.Remove("E_CloseUI");
    }
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UIMapSelect":
                // The same event both opens and closes the panel.
                if (gameObject.activeSelf)
                    Hide();
                else
                    Show();
                break;
            case "E_UpdataCions":
                coinsTXT.text = Saver.scienceNum(Saver.GetGolds());
                diamsTXT.text = Saver.scienceNum(Saver.GetDiams());
                break;
            case "E_AchieveTips":
                tips.SetActive(Saver.AchieveTips());
                break;
            case "E_CloseUI":
                // This only closes the panel and never opens it.
                if (gameObject.activeSelf)
                    Hide();
                break;
        }
    }
}
