/*
 * Serializable plain data for one level's configuration, with no logic.
 */
using System;

/// <summary>
/// 单个关卡配置
/// </summary>
[Serializable]
public class Level {
    public string Name;
    public string Background;
    public string Road;
    public int InitScore; 
}
