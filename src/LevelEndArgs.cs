/// <summary>
/// Carries a level's outcome; EndLevelCommand reads only IsSuccess.
/// </summary>
class LevelEndArgs {
    public bool IsSuccess; // 结束关卡是否成功
    public int LevelIndex { get; set; } // 结束的关卡ID
}
