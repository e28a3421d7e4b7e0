using System;

/// <summary>
/// 关卡对象
/// </summary>
[Serializable]
public class LevelPre {
    /// <summary>
    /// Per-level progress record holding lock state and stars earned, keyed by LevelID.
    /// </summary>
    public int LevelID;
    public bool IsLocked; // 是否锁定
    public int PassStarNum; // 获得了几颗星
}
