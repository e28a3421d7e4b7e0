/// <summary>
/// Typed level-table row, filled by StaticData from DataTools getters.
/// </summary>
public class LevelInfo
{
    public int id;
    public int oneStarTime;
    public int twoStarTime;
    public int threeStarTime;
    public int levelLength;
    public int awardGem;
}
