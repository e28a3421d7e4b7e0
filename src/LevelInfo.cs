/// <summary>
/// One LevelInfo row, stored in StaticData.LevelInfo under its id.
/// </summary>
public class LevelInfo
{
    public int id;
    public int oneStarTime;
    public int towStarTime;
    public int shreeStarTime;
    public int levelLength;
    public int awardGem;
}
