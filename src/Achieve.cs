using System;

/// <summary>
/// 对应entity_achievement的1行
/// </summary>
[Serializable]
public class Achieve {
    public int achieveIndex;// 对应配置表achieveIndex字段
    /// <summary>
    /// Progress is the current count, and LvProgress is the total it counts toward.
    /// </summary>
    public int Progress; //当前进度
    public int LvProgress; //总进度
}
