/*
 * Wraps Unity PlayerPrefs as typed get/set pairs for the game's saved state: currency, selections,
 * progress, per-level records and stars, per-car unlocks and part levels, achievements, sign-in
 * and sound switches. Each pair shares one fixed key, or a prefix followed by an id. On top of
 * these it derives upgrade values, upgrade prices and shop gold rewards from the saved level
 * progress and the configuration on Singleton<Game>.Instance.StaticData. It also produces
 * Unix-second timestamps, lazily caches one material, spawns short-lived reward or tip popups, and
 * forwards calls by name to the current Android activity. Flags are kept as the strings
 * "true"/"false", not as ints.
 */
using System;
using UnityEngine;

/// <summary>
/// 存储工具
/// </summary>
static class Saver
{
    

    #region 全局变量
    /// <summary>
    /// 材质资源
    /// </summary>
    private static Material m_grepMat;

    /// <summary>
    /// 是否显示成就提示
    /// </summary>
    static bool IsAchieveTips = false;
    #endregion

    #region 数据存储
    /// <summary>
    /// 获取金币数
    /// </summary>
    /// <returns></returns>
    public static int GetGolds()
    {
        // Returns 0 when the key has never been written; SetGolds overwrites the stored total
        // rather than adding to it, so callers work out the new balance first.
        return PlayerPrefs.GetInt("Golds", 0);
    }

    /// <summary>
    /// 设置金币数
    /// </summary>
    /// <returns></returns>
    public static void SetGolds(int num)
    {
        // Writes go to PlayerPrefs, which Unity persists on a clean quit or an explicit
        // PlayerPrefs.Save; none of the setters here call Save.
        PlayerPrefs.SetInt("Golds", num);
    }

    /// <summary>
    /// 获取钻石数
    /// </summary>
    /// <returns></returns>
    public static int GetDiams()
    {
        // Unlike gold, a save with no Diams key reports 10 diamonds.
        return PlayerPrefs.GetInt("Diams", 10);
    }

    /// <summary>
    /// 设置钻石数
    /// </summary>
    /// <returns></returns>
    public static void SetDiams(int num)
    {
        PlayerPrefs.SetInt("Diams", num);
    }

    /// <summary>
    /// 获取选择数据
    /// </summary>
    /// <returns></returns>
    public static int GetSelect(string str)
    {
        // Generic int slot under a caller-chosen key, defaulting to 0; StartPoint reads the
        // "CarSelect" key through it to index its car prefabs.
        return PlayerPrefs.GetInt(str, 0);
    }

    /// <summary>
    /// 设置选择数据
    /// </summary>
    /// <returns></returns>
    public static void SetSelect(string str, int num)
    {
        PlayerPrefs.SetInt(str, num);
    }

    /// <summary>
    /// 获取当前展示车辆数据
    /// </summary>
    /// <returns></returns>
    public static int GetCurrentShowCar()
    {
        // Index of the car on display, 0 until something is stored.
        return PlayerPrefs.GetInt("CurrentShowCar", 0);
    }

    /// <summary>
    /// 设置当前展示车辆数据
    /// </summary>
    /// <returns></returns>
    public static void SetCurrentShowCar(int num)
    {
        PlayerPrefs.SetInt("CurrentShowCar", num);
    }

    /// <summary>
    /// 获取当前展示地图数据
    /// </summary>
    /// <returns></returns>
    public static int GetCurrentShowMap()
    {
        // Index of the map on display, 0 until something is stored.
        return PlayerPrefs.GetInt("CurrentShowMap", 0);
    }

    /// <summary>
    /// 设置当前展示地图数据
    /// </summary>
    /// <returns></returns>
    public static void SetCurrentShowMap(int num)
    {
        PlayerPrefs.SetInt("CurrentShowMap", num);
    }

    /// <summary>
    /// 获取当前关卡进度
    /// </summary>
    /// <returns></returns>
    public static int GetLevelProgress()
    {
        // Defaults to -1, so a fresh save counts as no level progress yet; the shop gold formulas
        // below feed this value in directly.
        return PlayerPrefs.GetInt("LevelProgress", -1);
    }

    /// <summary>
    /// 设置当前关卡进度
    /// </summary>
    /// <param name="levelIndex"></param>
    public static void SetLevelProgress(int levelIndex)
    {
        PlayerPrefs.SetInt("LevelProgress", levelIndex);
    }

    /// <summary>
    /// 获取当前地图进度
    /// </summary>
    /// <returns></returns>
    public static int GetMapProgress()
    {
        // Map progress starts at 0, unlike level progress, which starts at -1.
        return PlayerPrefs.GetInt("MapProgress", 0);
    }

    /// <summary>
    /// 设置当前地图进度
    /// </summary>
    /// <param name="mapIndex"></param>
    public static void SetMapProgress(int mapIndex)
    {
        PlayerPrefs.SetInt("MapProgress", mapIndex);
    }

    /// <summary>
    /// 获取记录数据
    /// </summary>
    /// <returns></returns>
    public static int GetRecord(int level)
    {
        // Key is "Record" followed by the level number, e.g. level 3 reads "Record3"; an
        // unrecorded level yields 0.
        return PlayerPrefs.GetInt("Record" + level.ToString(), 0);
    }

    /// <summary>
    /// 设置记录数据
    /// </summary>
    /// <returns></returns>
    public static void SetRecord(int level, int time)
    {
        // Overwrites unconditionally; keeping only a best value is up to the caller.
        PlayerPrefs.SetInt("Record" + level.ToString(), time);
    }

    /// <summary>
    /// 获取音乐开关状态
    /// </summary>
    /// <returns></returns>
    public static string GetMusicSwitch()
    {
        // Sound flags are strings; a missing key reads as "true", so music starts enabled, and
        // callers must compare against the exact text they stored.
        return PlayerPrefs.GetString("SoundMusic", "true");
    }

    /// <summary>
    /// 设置音乐开关状态
    /// </summary>
    /// <returns></returns>
    public static void SetMusicSwitch(string str)
    {
        PlayerPrefs.SetString("SoundMusic", str);
    }

    /// <summary>
    /// 获取音效开关状态
    /// </summary>
    /// <returns></returns>
    public static string GetVolumeSwitch()
    {
        // Sound-effect flag, also "true" until stored otherwise.
        return PlayerPrefs.GetString("SoundVolume", "true");
    }

    /// <summary>
    /// 设置音效开关状态
    /// </summary>
    /// <returns></returns>
    public static void SetVolumeSwitch(string str)
    {
        PlayerPrefs.SetString("SoundVolume", str);
    }

    /// <summary>
    /// 获取车子解锁状态
    /// </summary>
    /// <returns></returns>
    public static int GetCarUnlock(int carID)
    {
        // Key is "CarUnlock" plus the id, e.g. car 2 → "CarUnlock2"; any car never written returns
        // 0.
        return PlayerPrefs.GetInt("CarUnlock" + carID, 0);
    }

    /// <summary>
    /// 设置车子解锁数据
    /// </summary>
    /// <returns></returns>
    public static void SetCarUnlock(int carID, int num)
    {
        PlayerPrefs.SetInt("CarUnlock" + carID, num);
    }

    /// <summary>
    /// 获取星星等级数据
    /// </summary>
    /// <returns></returns>
    public static int GetPassStar(int levelID)
    {
        // Stars per level under "LevelPassStarNum" plus the level id, 0 for a level never stored.
        return PlayerPrefs.GetInt("LevelPassStarNum" + levelID, 0);
    }

    /// <summary>
    /// 设置星星等级数据
    /// </summary>
    /// <returns></returns>
    public static void SetPassStar(int levelID, int num)
    {
        PlayerPrefs.SetInt("LevelPassStarNum" + levelID, num);
    }

    /// <summary>
    /// 获取总星星等级数
    /// </summary>
    /// <returns></returns>
    public static int GetPassAllStar()
    {
        // The total is stored under its own key and is not recomputed from the per-level star
        // values here.
        return PlayerPrefs.GetInt("LevelPassAllStarNum", 0);
    }

    /// <summary>
    /// 设置总星星等级数
    /// </summary>
    /// <returns></returns>
    public static void SetPassAllStar(int num)
    {
        PlayerPrefs.SetInt("LevelPassAllStarNum", num);
    }


    /// <summary>
    /// 获取签到数
    /// </summary>
    /// <returns></returns>
    public static int GetSignIn()
    {
        return PlayerPrefs.GetInt("SignIn", 0);
    }

    /// <summary>
    /// 设置签到数
    /// </summary>
    /// <returns></returns>
    public static void SetSignIn(int num)
    {
        PlayerPrefs.SetInt("SignIn", num);
    }


    /// <summary>
    /// 获取签到时间限制状态
    /// </summary>
    /// <returns></returns>
    public static string GetSignIsTime()
    {
        // Defaults to "false" for a save that has never stored it.
        return PlayerPrefs.GetString("SignIsTime", "false");
    }

    /// <summary>
    /// 设置签到时间限制状态
    /// </summary>
    /// <returns></returns>
    public static void SetSignIsTime(string str)
    {
        PlayerPrefs.SetString("SignIsTime", str);
    }

   


    /// <summary>
    /// 获取游戏天数
    /// </summary>
    /// <returns></returns>
    public static int GetGameDays()
    {
        // Day counter, 0 for a fresh save.
        return PlayerPrefs.GetInt("GameDays", 0);
    }

    

    /// <summary>
    /// 设置游戏天数
    /// </summary>
    /// <returns></returns>
    public static void SetGameDays(int num)
    {
        PlayerPrefs.SetInt("GameDays", num);
        
    }

    /// <summary>
    /// 获取成就进度
    /// </summary>
    /// <returns></returns>
    public static int GetAchieveProgress(int id)
    {
        // The key text begins "GetAchieveProgress", e.g. id 0 → "GetAchieveProgress0"; AchieveTips
        // reads these by loop index.
        return PlayerPrefs.GetInt("GetAchieveProgress" + id, 0);
    }

    /// <summary>
    /// 设置成就进度
    /// </summary>
    /// <returns></returns>
    public static void SetAchieveProgress(int id, int num)
    {
        PlayerPrefs.SetInt("GetAchieveProgress" + id, num);
    }

    /// <summary>
    /// 获取首次运行
    /// </summary>
    /// <returns></returns>
    public static string GetIsFirstRun()
    {
        // Reads "true" until SetIsFirstRun stores something else.
        return PlayerPrefs.GetString("FirstRun", "true");
    }

    /// <summary>
    /// 设置首次运行
    /// </summary>
    /// <returns></returns>
    public static void SetIsFirstRun(string str)
    {
        PlayerPrefs.SetString("FirstRun", str);
    }

    #region 成就领取等级
    /// <summary>
    /// 获取成就领取等级数
    /// </summary>
    /// <returns></returns>
    public static int GetAchieveLvProgress(int id)
    {
        // Number of reward tiers already claimed for an achievement; AchieveTips uses it as the
        // index of the next threshold in the goal string.
        return PlayerPrefs.GetInt("GetAchieveLvProgress" + id, 0);
    }

    /// <summary>
    /// 设置成就领取等级数
    /// </summary>
    /// <returns></returns>
    public static void SetAchieveLvProgress(int id, int num)
    {
        PlayerPrefs.SetInt("GetAchieveLvProgress" + id, num);
    }
    #endregion

    #region 车辆升级数

    /// <summary>
    /// 获取引擎升级
    /// </summary>
    /// <returns></returns>
    public static int GetEngineLv(int id)
    {
        // Part levels default to 1, not 0, so an untouched part on a car enters UpgradeFormula and
        // UpgradePrice as level 1.
        return PlayerPrefs.GetInt("EngineLv" + id, 1);
    }

    /// <summary>
    /// 设置引擎升级
    /// </summary>
    /// <returns></returns>
    public static void SetEngineLv(int id, int num)
    {
        PlayerPrefs.SetInt("EngineLv" + id, num);
    }
    /// <summary>
    /// 获取油桶升级
    /// </summary>
    /// <returns></returns>
    public static int GetFuelLv(int id)
    {
        // Per-car fuel level under "FuelLv" plus the id, default 1 like the other parts.
        return PlayerPrefs.GetInt("FuelLv" + id, 1);
    }

    /// <summary>
    /// 设置油桶升级
    /// </summary>
    /// <returns></returns>
    public static void SetFuelLv(int id, int num)
    {
        PlayerPrefs.SetInt("FuelLv" + id, num);
    }

    /// <summary>
    /// 获取车轮升级
    /// </summary>
    /// <returns></returns>
    public static int GetWheelLv(int id)
    {
        // Per-car wheel level under "WheelLv" plus the id, default 1.
        return PlayerPrefs.GetInt("WheelLv" + id, 1);
    }

    /// <summary>
    /// 设置车轮升级
    /// </summary>
    /// <returns></returns>
    public static void SetWheelLv(int id, int num)
    {
        PlayerPrefs.SetInt("WheelLv" + id, num);
    }

    /// <summary>
    /// 获取悬挂升级
    /// </summary>
    /// <returns></returns>
    public static int GetSuspensionLv(int id)
    {
        // Per-car suspension level under "SuspensionLv" plus the id, default 1.
        return PlayerPrefs.GetInt("SuspensionLv" + id, 1);
    }

    /// <summary>
    /// 设置悬挂升级
    /// </summary>
    /// <returns></returns>
    public static void SetSuspensionLv(int id, int num)
    {
        PlayerPrefs.SetInt("SuspensionLv" + id, num);
    }

    /// <summary>
    /// 获得升级后属性
    /// </summary>
    /// <param name="data">原属性</param>
    /// <param name="unitLv">升级等级</param>
    /// <param name="parameter">公式参数</param>
    /// <returns></returns>
    public static float UpgradeFormula(float data, int unitLv, int parameter)
    {
        // Computes data * (1 + unitLv * k), where k is the coefficient in UpgradeInfo entry
        // `parameter`; e.g. data 10, level 2 and k 1 give 2*1*10 + 10 = 30, and level 0 returns
        // data unchanged.
        return (unitLv * Singleton<Game>.Instance.StaticData.UpgradeInfo[parameter].parameter) * data + data;
    }
    #endregion

    /// <summary>
    /// 升级需求金币数
    /// </summary>
    /// <param name="unitLv">升级等级</param>
    /// <param name="data">公式参数</param>
    /// <returns></returns>
    public static int UpgradePrice(int unitLv, int data)
    {
        // Price is 100 * unitLv * (1 + data); level 3 with data 2 costs 300 + 600 = 900, and level
        // 0 costs nothing.
        return unitLv * 100 + unitLv * 100 * data;
    }

    /// <summary>
    /// 获取购买获得金币
    /// </summary>
    /// <returns></returns>
    public static int GetBuyGoldsNum(int id)
    {
        // The base grows by 100 per level of saved progress, is scaled by the shop entry's
        // buyGoldsNum, then floored; progress 4 and multiplier 2 give (2500 + 400) * 2 = 5800, and
        // a fresh save (progress -1) starts from 2400.
        return (int)Mathf.Floor((2500 + GetLevelProgress() * 100) * Singleton<Game>.Instance.StaticData.ShopInfo[id].buyGoldsNum);
    }
    /// <summary>
    /// 获取免费获得金币
    /// </summary>
    /// <returns></returns>
    public static int GetFreeGoldsNum(int id)
    {
        // Same shape with base 1450 plus 50 per progress level; progress -1 gives 1400 and
        // progress 4 gives 1650 before multiplying by freeGoldsNum.
        return (int)Mathf.Floor((1450 + GetLevelProgress() * 50) * Singleton<Game>.Instance.StaticData.ShopInfo[id].freeGoldsNum);
    }
    #endregion

    #region 时间工具

    /// <summary>
    /// formatting current timeStamp
    /// </summary>
    /// <returns></returns>
    public static long GetNowTime()
    {
        // Parses the string timestamp back to a long, giving whole seconds since the Unix epoch in
        // UTC.
        return long.Parse(GetTimeStamp());
    }

    /// <summary>
    /// get current timeStamp 
    /// </summary>
    /// <returns></returns>
    public static string GetTimeStamp()
    {
        // Subtracts the Unix epoch from the current UTC time; Convert.ToInt64 rounds the
        // fractional seconds to the nearest whole second rather than truncating them.
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
    }

    /// <summary>
    /// 获取存储签到更新时间
    /// </summary>
    /// <returns></returns>
    public static string GetUpdateTime()
    {
        // When no sign-in update time has been stored, falls back to Consts.initialTime as a
        // string; this key text must match SetUpdateTime's exactly.
        return PlayerPrefs.GetString("FixedUndateTime", Consts.initialTime.ToString());
    }

    /// <summary>
    /// 设置存储签到更新时间
    /// </summary>
    /// <returns></returns>
    public static void SetUpdateTime(string time)
    {
        // Stores the time as text, which matches the string form GetTimeStamp produces.
        PlayerPrefs.SetString("FixedUndateTime", time);
    }
    #endregion

    #region 格式化金币数值

    /// <summary>
    /// Suffixes for plain, ten-thousand and hundred-million magnitudes.
    /// </summary>
    private static string[] unit = { "", "万", "亿" };
    /// <summary>
    /// 数值转字符串
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string scienceNum(int num)
    {
        // Returns the ordinary decimal text, e.g. 12500 → "12500", with no unit suffix attached.
        return num.ToString();
    }

    /// <summary>
    /// 材质
    /// </summary>
    public static Material grepMat
    {
        get
        {
            // Unity's overloaded == also treats a destroyed asset as null, so the material is
            // reloaded after being unloaded; a failed load leaves the field null and the load is
            // retried on the next access.
            if (m_grepMat == null)
            {
                // The path is relative to a Resources folder; the as-cast yields null if the
                // loaded asset is not a Material.
                m_grepMat = Resources.Load("Prefabs/Materials/grepMat", typeof(Material)) as Material;
            }
            return m_grepMat;
        }
    }
    #endregion

    #region 检测是否有成就可领取

    /// <summary>
    /// 检测是否有成就可领取
    /// </summary>
    /// <returns></returns>
    public static bool AchieveTips()
    {
        // Reset on every call so an earlier positive result does not carry over.
        IsAchieveTips = false;
        for (int i = 0; i < Singleton<Game>.Instance.StaticData.AchieveInfo.Count; i++)
        {
            // Configuration entries are read at key i + 1, while saved progress in the same pass
            // is read with id i, so configuration entry 1 pairs with save slot 0.
            string GoalStr = Singleton<Game>.Instance.StaticData.AchieveInfo[i + 1].goal;
            // The goal text lists tier thresholds separated by underscores, e.g. "10_50_100" gives
            // three tiers.
            string[] GoalNum = GoalStr.Split(new char[] { '_' });
            // A tier can be claimed when some tiers are still unclaimed and progress reaches the
            // next threshold: with goal "10_50_100", claimed level 1 and progress 60, GoalNum[1]
            // is 50 and 60 >= 50, so the flag is set; at claimed level 3 the length check stops
            // the index from passing the end.
            if ((Saver.GetAchieveLvProgress(i) < GoalNum.Length) && Saver.GetAchieveProgress(i) >= int.Parse(GoalNum[Saver.GetAchieveLvProgress(i)]))
            {
                IsAchieveTips = true;
            }
        }
        // True if any achievement has a claimable tier; the loop checks them all rather than
        // stopping at the first.
        return IsAchieveTips;
    }
    #endregion

    #region 播放物品获得动画
    /// <summary>
    /// 播放物品获得动画
    /// </summary>
    /// <returns></returns>
    public static void GetResAnim(string path, int num, Transform trans)
    {
        //实例化获得动画
        var resAnim = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Animation/GetResAnim")) as GameObject;
        // Here the args carry only the icon and count; tipsInfo keeps its default.
        var param = new GetResAnimArgs();
        // path is a Resources path to a Sprite; a missing or non-Sprite asset gives a null icon.
        param.img_resIcon = Resources.Load(path, typeof(Sprite)) as Sprite;
        param.resCount = num.ToString();
        // Init runs before reparenting, while the instance still sits at the scene root.
        resAnim.GetComponent<GetResAnim>().Init(param);
        // SetParent keeps the world transform by default, so local position and scale are reset
        // afterwards to place the popup 50 units above the parent's origin at unit scale.
        resAnim.transform.SetParent(trans);
        resAnim.transform.localPosition = new Vector3(0, 50, 0);
        resAnim.transform.localScale = Vector3.one;
        // The popup is destroyed one second after it is spawned, however long its animation is.
        UnityEngine.Object.Destroy(resAnim, 1);
    }

    /// <summary>
    /// 播放提示文字动画
    /// </summary>
    /// <param name="str"></param>
    /// <param name="grid"></param>
    /// <returns></returns>
    public static void GetTipsPlane(string str, Transform grid)
    {
        //实例化获得动画
        var resAnim = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Animation/GetResAnim")) as GameObject;
        var param = new GetResAnimArgs();
        // Same prefab, placement and one-second lifetime as GetResAnim, but only the tip text is
        // filled in, with no icon or count.
        param.tipsInfo = str;
        resAnim.GetComponent<GetResAnim>().Init(param);
        resAnim.transform.SetParent(grid);
        resAnim.transform.localPosition = new Vector3(0, 50, 0);
        resAnim.transform.localScale = Vector3.one;
        UnityEngine.Object.Destroy(resAnim, 1);
    }
    #endregion

    #region 调用Android原生方法
    /// <summary>
    /// 调用Android原生方法打开广告条
    /// </summary>
    public static void ShowBanner(string sAresAdEventStr)
    {
        // Every native bridge below does nothing outside an Android player, the Editor included.
        if (Application.platform == RuntimePlatform.Android)
        {
            // Looks up UnityPlayer's static currentActivity on each call and invokes the named
            // Java method on it; that method must exist on the activity with matching parameter
            // types.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowBanner", sAresAdEventStr);
        }
    }
    /// <summary>
    /// 调用Android原生方法关闭广告条
    /// </summary>
    public static void CloseBanner()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("CloseBanner");
        }
    }

    /// <summary>
    /// 调用支付
    /// </summary>
    public static void DoPay(int price, string productId, string productName, string productDesc)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Arguments go over as one int and three strings in this order, so the Java pay
            // method's signature must match.
            jo.Call("pay", price, productId, productName, productDesc);
        }
    }

    /// <summary>
    /// 调用android真实方法兑换码
    /// </summary>
    /// <param name="key"></param>
    public static void DoRedeemCode(string key)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // The entered code is forwarded as is, without any local check.
            jo.Call("GetRedeemCode", key);
        }
    }

    /// <summary>
    /// 调用android真实方法,预加载视频
    /// </summary>
    /// <param name="sAresAdEventStr"></param>
    public static void CheckHasAwardAds(string sAresAdEventStr)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Call without a return type discards any Java result, so nothing is reported back
            // through this method.
            jo.Call("HasAwardAds", sAresAdEventStr);
        }
    }

    /// <summary>
    /// 显示视频
    /// </summary>
    public static void ShowVideo(string sAresAdEventStr)
    {
        // Logs on every platform, before the Android check.
        Debug.Log("------------ShowVideo");
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowVideo", sAresAdEventStr);
        }
    }

    /// <summary>
    /// 显示插屏广告
    /// </summary>
    /// <param name="sAresAdEventStr"></param>
    public static void ShowInterstitial(string sAresAdEventStr)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowInterstitial", sAresAdEventStr);
        }
    }

    /// <summary>
    /// 判断是否显示广告说明
    /// </summary>
    public static void IsShowAdTip()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // The Java method invoked is named AdShowAdTip, not IsShowAdTip.
            jo.Call("AdShowAdTip");
        }
    }

    /// <summary>
    /// 判断是否允许Pay
    /// </summary>
    public static void IsCanPay()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Returns nothing; any answer from the Java side is not delivered through this call.
            jo.Call("IsCanPay");
        }
    }

    /// <summary>
    /// 是否显示评价对话框
    /// </summary>
    public static void IsShowComment()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("IsShowComment");
        }
    }

    /// <summary>
    /// 切换到关于我们界面
    /// </summary>
    public static void SwitchAboutUs()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("SwitchAboutUs");
        }
    }

    /// <summary>
    /// 去应用市场
    /// </summary>
    public static void GotoMarket()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("GotoMarket");
        }
    }

    /// <summary>
    /// 跳转QQ聊天
    /// </summary>
    public static void SkipQQChat()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("SkipQQChat");
        }
    }

    /// <summary>
    /// 跳转邮件
    /// </summary>
    public static void SkipEmail()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("SkipEmail");
        }
    }

    /// <summary>
    /// 获取Android版本名
    /// </summary>
    public static void GetVersionName()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Any version string the Java method returns is discarded here.
            jo.Call("GetVersionName");
        }
    }

    /// <summary>
    /// 失败重新开始
    /// </summary>
    public static void FailLevel(string level)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // The level identifier is passed as a string.
            jo.Call("FailLevel", level);
        }
    }
    #endregion
}
