/*
 * Bootstraps the game. It registers both models and four event-to-command mappings, initializes
 * GameModel, then either starts level 0 or loads the start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 起始命令
/// </summary>
class StartUpCommand : Controller {
    public override void Execute(object data)
    {
        // 注册游戏模块
        RegisterModel(new GameModel());
        RegisterModel(new LevelModel());

        // 注册控制器命令
        RegisterController("E_EnterScene", typeof(EnterSceneComand));
        RegisterController("E_ExitScene", typeof(ExitSceneCommand));
        RegisterController("E_StartLevel", typeof(StartLevelCommand));
        RegisterController("E_EndLevel", typeof(EndLevelCommand));

        // 初始化游戏
        GameModel game = GetModel<GameModel>(); 
        game.Initialize();
        
        // The first-run flag is compared with the string "true". On a first run, level 0 starts
        // through E_StartLevel, which depends on the registrations above; any other value loads
        // scene 1.
        if(Saver.GetIsFirstRun() == "true"){ // 如果是第一次启动，进入新手引导
            Saver.SetCarUnlock(0, 3); 
            LevelStartArgs arg = new LevelStartArgs() { LevelIndex = 0 };
            MVC.SendEvent("E_StartLevel", arg);
        }else{
            Singleton<Game>.Instance.LoadScene(1);// 加载开始场景
        }
    }
}
