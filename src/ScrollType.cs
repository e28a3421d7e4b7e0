/// <summary>
/// Kinds of scroll list. Map is 0 and Car is 1, so add new members at the end.
/// </summary>
public enum ScrollType
{
    //地图
    Map,
    //车辆
    Car,
}
