/// <summary>
/// 关卡开始参数
/// </summary>
class LevelStartArgs {
    /// <summary>
    /// Sent with E_StartLevel. StartUpCommand sends index 0 on first run.
    /// </summary>
    public int LevelIndex { get; set; } // 关卡ID
}
