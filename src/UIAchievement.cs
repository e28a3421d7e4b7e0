/*
 * Shows the achievement list and pays achievement rewards. The E_UIAchievement event toggles the
 * panel: Show builds one AchievePre item per AchieveInfo entry from the saved progress and level,
 * and Hide destroys those items. E_GetAchieve pays the current level's diamond award for one
 * achievement, raises its level and rebuilds the list so the items show the new state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIAchievement : View 
{
    public Transform grid;
    public override string Name
    {
        get
        {
            return Consts.V_UIAchievement;
        }
    }

    public void OnClickBack()
    {
        SendEvent(Consts.E_UIAchievement);
    }

    public void LoadingAchieve()
    {
        // Item i is initialized with achievement index i and that index's saved progress and
        // level, which the prefab's AchievePreUI receives through Init.
        for (int i = 0; i < Singleton<Game>.Instance.StaticData.AchieveInfo.Count; i++)
        {
            // load AchievePre
            GameObject achieveItem = Instantiate(Resources.Load("Prefabs/OBJ/AchievePre",typeof(GameObject))) as GameObject;
            Achieve achieve = new Achieve();
            achieve.achieveIndex = i;
            achieve.Progress = Saver.GetAchieveProgress(i);
            achieve.LvProgress = Saver.GetAchieveLvProgress(i);
            achieveItem.GetComponent<AchievePreUI>().Init(achieve);
            // Position and scale are reset after SetParent, so each item's values are relative to
            // the grid.
            achieveItem.transform.SetParent(grid);
            achieveItem.transform.localPosition = Vector2.zero;
            achieveItem.transform.localScale = Vector2.one;
        }
    }

    void RemoveAllItems()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink during the
        // loop and every child is reached. The old items still exist when LoadingAchieve runs
        // right after.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            Destroy(grid.transform.GetChild(i).gameObject);   
        }
    }

    public void Show()
    {
        LoadingAchieve();
        this.gameObject.SetActive(true);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
        RemoveAllItems();
    }

    public override void RegisterEvents()
    {
        this.AttentionEvents.Add(Consts.E_UIAchievement);

        this.AttentionEvents.Add(Consts.E_GetAchieve);
    }

    public override void UnRegisterEvents()
    {
        this.AttentionEvents.Remove(Consts.E_UIAchievement);

        this.AttentionEvents.Remove(Consts.E_GetAchieve);
    }

    public override void HandleEvent(string eventName, object data)
    {

        switch (eventName)
        {
            case Consts.E_UIAchievement:

			Singleton<Game>.Instance.Sound.PlayEffect("button");

                if (this.gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
                break;

            //直接领取
            case Consts.E_GetAchieve:
			Singleton<Game>.Instance.Sound.PlayEffect("button");

                // data is the achievement index sent with E_GetAchieve.
                int achieveIndex = (int)data;

                // The award string holds one amount per level, separated by '_', and is read from
                // the entry one past achieveIndex; the saved level picks the piece. For "10_20_30"
                // at level 1, the award is 20 diamonds and the level becomes 2. A level at or
                // beyond the piece count makes the array index throw.
                string award = Singleton<Game>.Instance.StaticData.AchieveInfo[achieveIndex+1].award;
                string[] awards = award.Split('_');
                GameObject AniGameObject = Instantiate(Resources.Load("Prefabs/Animation/GetResAnim")) as GameObject;
                GetResAnimArgs args = new GetResAnimArgs();
                args.img_resIcon =Resources.Load("Res/UI/coin",typeof(Sprite)) as Sprite;
                // 三个开0-2
                args.resCount = awards[Saver.GetAchieveLvProgress(achieveIndex)];
                AniGameObject.GetComponent<GetResAnim>().Init(args);
                AniGameObject.transform.SetParent(this.gameObject.transform);
                AniGameObject.transform.localPosition = new Vector3(0,50,0);
                AniGameObject.transform.localScale = Vector3.one;
                Destroy(AniGameObject,1f);

                // The level is read before it is raised below, so the amount shown and the amount
                // paid come from the same piece.
                Saver.SetDiams(Saver.GetDiams()+int.Parse(awards[Saver.GetAchieveLvProgress(achieveIndex)])); 

                // 领取奖励 提升下次奖励
                Saver.SetAchieveLvProgress(achieveIndex,Saver.GetAchieveLvProgress(achieveIndex)+1);

                // The list is rebuilt so the item shows its raised level, then other views are
                // told about the new diamond count and achievement tips.
                RemoveAllItems();
                LoadingAchieve();
                SendEvent("E_UpdataCions");
                SendEvent("E_AchieveTips");
                Debug.Log("Is get Achievement :" + achieveIndex);

                
                break;

        }
    }

}
