/*
 * Runs on the boot scene's "Game" object alongside ObjectPool, Sound, StaticData and Timer, and
 * caches those in Awake. Start keeps the object across scene loads and fires the startup command.
 * LoadScene announces the scene being left, and the sceneLoaded hook announces each scene entered.
 * Views therefore get an exit event and an enter event around every change made through LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏入口：启动场景中的 "Game" 对象，跨场景保留
/// </summary>
public class Game : ApplicationBase<Game>
{
    // 同一对象上的单例
    [HideInInspector]
    public ObjectPool ObjectPool;
    [HideInInspector]
    public Sound Sound;
    [HideInInspector]
    public StaticData StaticData;
    [HideInInspector]
    public Timer Timer;

    protected override void Awake()
    {
        base.Awake();
        ObjectPool = GetComponent<ObjectPool>();
        Sound = GetComponent<Sound>();
        StaticData = GetComponent<StaticData>();
        Timer = GetComponent<Timer>();
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // 注册并发送启动命令
        RegisterController(Consts.E_StartUp, typeof(StartUpCommand));
        SendEvent(Consts.E_StartUp);
    }

    /// <summary>
    /// 离开当前场景，加载场景 level（1 开始，2 菜单，3 关卡）
    /// </summary>
    public void LoadScene(int level)
    {
        // The active scene's index is read before LoadScene changes it.
        SendEvent(Consts.E_ExitScene, new SceneArgs { SceneIndex = SceneManager.GetActiveScene().buildIndex });
        SceneManager.LoadScene(level);
    }

    // 场景加载完成后通知进入场景
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        SendEvent(Consts.E_EnterScene, new SceneArgs { SceneIndex = scene.buildIndex });
    }
}
