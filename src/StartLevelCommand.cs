/*
 * Starts the given level in GameModel, copies golds and diamonds into the TempGolds and TempDiams
 * prefs, saves the shown car as CarSelect, and only then loads scene 3.
 */
using UnityEngine;

/// <summary>
/// 开始关卡命令
/// </summary>
class StartLevelCommand : Controller {


    public override void Execute(object data)
    {
        LevelStartArgs args = data as LevelStartArgs; // 要开始的关卡号

        GameModel game = GetModel<GameModel>(); // 实例游戏
        game.StartLevel(args.LevelIndex); // 开始关卡

        // 暂存金币和钻石，记录所选车辆，然后加载游戏场景
        PlayerPrefs.SetInt("TempGolds", Saver.GetGolds());
        PlayerPrefs.SetInt("TempDiams", Saver.GetDiams());
        Saver.SetSelect("CarSelect", Saver.GetCurrentShowCar());

        Singleton<Game>.Instance.LoadScene(3);
    }
}
