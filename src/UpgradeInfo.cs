/// <summary>
/// Typed upgrade-table row, filled by StaticData from DataTools getters.
/// </summary>
public class UpgradeInfo
{
    public int id;
    public float parameter;
}
