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

    public void LoadingAhcieve()
    {
        for (int i = 0; i < Singleton<Game>.Instance.StaticData.AchieveInfo.Count; i++)
        {
            // load AchievePre
            GameObject achieveOne = Instantiate(Resources.Load("Prefabs/OBJ/AchievePre",typeof(GameObject))) as GameObject;
            Achieve achieveTwo = new Achieve();
            achieveTwo.achieveIndex = i;
            achieveTwo.Progress = Saver.GetAchieveProgress(i);
            achieveTwo.LvProgress = Saver.GetAchieveLvProgress(i);
            achieveOne.GetComponent<AchievePreUI>().Init(achieveTwo);
            achieveOne.transform.SetParent(grid);
            achieveOne.transform.localPosition = Vector2.zero;
            achieveOne.transform.localScale = Vector2.one;
        }
    }

    void RemoveAllItems()
    {
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            Destroy(grid.transform.GetChild(i).gameObject);   
        }
    }

    public void Show()
    {
        LoadingAhcieve();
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

                int get = (int)data;

                string award = Singleton<Game>.Instance.StaticData.AchieveInfo[get+1].award;
                string[] temp = award.Split('_');
                GameObject AniGameObject = Instantiate(Resources.Load("Prefabs/Animation/GetResAnim")) as GameObject;
                GetResAnimArgs args = new GetResAnimArgs();
                args.img_resIcon =Resources.Load("Res/UI/coin",typeof(Sprite)) as Sprite;
                // 三个开0-2
                args.renCount = temp[Saver.GetAchieveLvProgress(get)];
                AniGameObject.GetComponent<GetResAnim>().Init(args);
                AniGameObject.transform.SetParent(this.gameObject.transform);
                AniGameObject.transform.localPosition = new Vector3(0,50,0);
                AniGameObject.transform.localScale = Vector3.one;
                Destroy(AniGameObject,1f);

                Saver.SetDiams(Saver.GetDiams()+int.Parse(temp[Saver.GetAchieveLvProgress(get)])); 

                // 领取奖励 提升下次奖励
                Saver.SetAchieveLvProgress(get,Saver.GetAchieveLvProgress(get)+1);

                RemoveAllItems();
                LoadingAhcieve();
                SendEvent("E_UpdataCions");
                SendEvent("E_AchieveTips");
                Debug.Log("Is get Achievement :" + get);

                
                break;

        }
    }

}
