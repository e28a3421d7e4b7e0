/// <summary>
/// On scene exit, calls the object pool's UnspawnAll; data is ignored.
/// </summary>
class ExitSceneCommand : Controller {

    public override void Execute(object data)
    {
        // 场景内所有物体均无效化
        Singleton<Game>.Instance.ObjectPool.UnspawnAll();
    }
}
