/*
 * Fills one achievement row from its static info and the player's progress, and wires its Get
 * button to send E_GetAchieve with the achievement's index. Goals and awards are '_'-separated
 * tiers read at the same position, so the award string needs as many tiers as the goal string.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就列表中的一项
/// </summary>
public class AchievePreUI : MonoBehaviour
{
    public Text txt_Name;
    public Text txt_Info;
    public Text txt_Progress;
    public Text txt_Award;
    public Button btn_Get;
    public GameObject done; // 全部领取完成标记

    public void Init(Achieve achieve)
    {
        // Ids are one above achieveIndex, so index 0 reads id 1.
        AchieveInfo info = Singleton<Game>.Instance.StaticData.AchieveInfo[achieve.achieveIndex + 1];
        txt_Name.text = info.name;
        txt_Info.text = info.info;
        // 条件和奖励按 '_' 分档，LvProgress 为已领取档数；全部领取后显示最后一档
        string[] goal = info.goal.Split('_');
        string[] award = info.award.Split('_');
        bool isDone = achieve.LvProgress >= goal.Length;
        // With goal "10_50_100" and LvProgress 1, the row shows Progress/50. At LvProgress 3 the
        // achievement is done and keeps showing tier 100.
        int lv = isDone ? goal.Length - 1 : achieve.LvProgress;
        txt_Progress.text = achieve.Progress + "/" + goal[lv];
        txt_Award.text = award[lv];
        done.SetActive(isDone);
        // 达到本档条件才可领取
        btn_Get.enabled = !isDone && achieve.Progress >= int.Parse(goal[lv]);
        // Listeners are cleared first, so binding the same row again leaves only one.
        btn_Get.onClick.RemoveAllListeners();
        btn_Get.onClick.AddListener(() => { MVC.SendEvent(Consts.E_GetAchieve, achieve.achieveIndex); });
    }
}
