/*
 * Ends the current level. It passes the success flag from LevelEndArgs to GameModel.EndLevel and
 * stops the car music, then either plays the "win" effect and shows UIWin, or plays "lose" and
 * shows UILost.
 */
using UnityEngine;

/// <summary>
/// 关卡结束命令
/// </summary>
class EndLevelCommand : Controller
{
    /// <summary>
    /// 执行关卡结束命令
    /// </summary>
    public override void Execute(object data)
    {
        LevelEndArgs args = data as LevelEndArgs; // 可以获得关卡结束的状态
        GameModel game = GetModel<GameModel>(); // 获得游戏实体
        game.EndLevel(args.IsSuccess); // 关卡结束实体方法
        Singleton<Game>.Instance.Sound.StopCarMusic(); // 关卡背景音乐

        // 关卡成功
        if (args.IsSuccess)
        {
            Singleton<Game>.Instance.Sound.PlayEffect("win");
            GetView<UIWin>().Show(); // 弹出关卡成功视图
        }
        else
        {
            // 关卡失败
            Singleton<Game>.Instance.Sound.PlayEffect("lose");
            GetView<UILost>().Show(); // 弹出关卡失败视图
        }
    }


}
