/*
 * Binds one level button: the 1-based number from LevelID, the lock shown and the Button disabled
 * while locked, and the first PassStarNum stars lit, such as 2 of 5.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡选择中的一个关卡按钮
/// </summary>
public class LevelPreUI : MonoBehaviour
{
    public Text txt_Level;
    public GameObject img_Lock;
    public GameObject[] stars;

    public void DataBind(LevelPre level)
    {
        txt_Level.text = (level.LevelID + 1).ToString();
        // 锁定时显示锁，按钮不可点
        img_Lock.SetActive(level.IsLocked);
        GetComponent<Button>().enabled = !level.IsLocked;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < level.PassStarNum);
        }
    }
}
