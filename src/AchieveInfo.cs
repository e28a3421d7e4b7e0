/// <summary>
/// One AchievementInfo row, stored in StaticData.AchieveInfo under its id.
/// </summary>
public class AchieveInfo
{
    public int id;
    public string name;
    public string info;
    public string goal;
    public string award;
}
