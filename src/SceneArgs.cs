using UnityEngine.SceneManagement;

/// <summary>
/// 场景数据：哪个场景，加载进度是否显示，以何种方式加载
/// </summary>
public class SceneArgs {

    /// <summary>
    /// EnterSceneComand switches on this: 1 start, 2 menu, 3 level.
    /// </summary>
    public int SceneIndex; // 是哪个场景
    public int displayProgress; // 加载进度显示
    public LoadSceneMode load; // 以什么方式加载
}
