/// <summary>
/// Gathers compile-time constants in one static class so other code can refer to them by name: a
/// long base time value, a jump reward amount, physics tuning floats, a numbered run of integer
/// parameter ids, and string identifiers grouped by the prefixes M_, V_, E_, S_ and PAGE_, plus
/// unprefixed ones. Because each member is const, its value is copied into the code that uses it at
/// compile time, so changing a value requires rebuilding every caller.
/// </summary>
public static class Consts
{
    /// <summary>
    /// Typed as long even though this value fits within int range, so any arithmetic done with it
    /// is carried out in 64 bits.
    /// </summary>
    public const long initialTime = 1514736000;//自然日期
    /// <summary>
    /// A plain integer amount; an event identifier with the same name, E_JumpAward, appears among
    /// the E_ strings below.
    /// </summary>
    public const int JumpAward = 25;

    public const float AngularDrag = 5;//翻滚阻力
    /// <summary>
    /// DotClosedDistance and RangeClosedDistance share the same existing note but hold different
    /// thresholds, 0.1 and 0.7; the f suffix is required because a bare decimal literal is a double
    /// and will not convert implicitly to float.
    /// </summary>
    public const float DotClosedDistance = 0.1f;//获取点切线补正值
    public const float RangeClosedDistance = 0.7f;//获取点切线补正值
    /// <summary>
    /// Parameter ids run from 1 to 11 in steps of one with no gaps or repeats, so a new parameter
    /// would take 12, and reusing a number would make two parameters indistinguishable.
    /// </summary>
    public const int massParam = 1;
    public const int wheelFrictionParam = 2;
    public const int wheelBouncinessParam = 3;
    public const int motorPowerParam = 4;
    public const int maxSpeedParam = 5;
    public const int speedUpParam = 6;
    public const int dampingRatioParam = 7;
    public const int frequencyParam = 8;
    public const int rotateForceParam = 9;
    public const int fuelTimeParam = 10;
    public const int centerOfMassParam = 11;
    /// <summary>
    /// Each string from here down to Diams repeats its constant's name exactly, so renaming an
    /// identifier leaves the string untouched, while editing the string changes whatever text it is
    /// matched against.
    /// </summary>
    public const string LevelProgress = "LevelProgress";
    public const string MapProgress = "MapProgress";
    public const string Record = "Record";
    public const string CarUnlock = "CarUnlock";
    public const string SignIn = "SignIn";
    public const string SignIsTime = "SignIsTime";
    public const string GameDays = "GameDays";
    public const string GetAchieveProgress = "GetAchieveProgress";
    public const string GetAchieveLvProgress = "GetAchieveLvProgress";
    public const string FixedUndateTime = "FixedUndateTime";
    public const string MapSelect = "MapSelect";
    public const string LevelSelect = "LevelSelect";
    public const string CarSelect = "CarSelect";
    public const string LevelPassStarNum = "LevelPassStarNum";
    public const string LevelPassAllStarNum = "LevelPassAllStarNum";
    public const string CurrentShowCar = "CurrentShowCar";
    public const string CurrentShowMap = "CurrentShowMap";
    public const string SoundVolume = "SoundVolume";
    public const string SoundMusic = "SoundMusic";
    public const string EngineLv = "EngineLv";
    public const string FuelLv = "FuelLv";
    public const string SuspensionLv = "SuspensionLv";
    public const string WheelLv = "WheelLv";
    public const string AngerFace = "AngerFace";
    public const string CoolFace = "CoolFace";
    public const string DieFace = "DieFace";
    public const string Golds = "Golds";
    public const string Diams = "Diams";

    //modle
    public const string M_GameModel = "M_GameModel";
    /// <summary>
    /// Model identifiers follow the same rule: each string equals its constant name, including the
    /// M_ prefix.
    /// </summary>
    public const string M_LevelModel = "M_LevelModel";

    //View
    public const string V_Start = "V_Start";
    /// <summary>
    /// View identifiers all carry the V_ prefix and are all distinct, so no two views share a
    /// string.
    /// </summary>
    public const string V_MenuTools = "V_MenuTools";
    public const string V_MapSelect = "V_MapSelect";
    public const string V_LevelSelect = "V_LevelSelect";
    public const string V_UICarSelect = "V_UICarSelect";
    public const string V_UIUpgrade = "V_UIUpgrade";
    public const string V_UILoading = "V_UILoading";
    public const string V_UIShop = "V_UIShop";
    public const string V_GameManader = "V_GameManader";
    public const string V_Pause = "V_Pause";
    public const string V_UIWin = "V_UIWin";
    public const string V_UILost = "V_UILost";
    public const string V_UISign = "V_UISign";
    public const string V_UIAchievement = "V_UIAchievement";
    public const string V_SmoothFollow = "V_SmoothFollow";
    public const string V_CarController = "V_CarController";
    public const string V_UIRedeemCode = "V_UIRedeemCode";
    public const string V_SDKInteractive = "V_SDKInteractive";
    public const string V_AboutUs = "V_AboutUs";
    public const string V_ButtonScrollRect = "V_ButtonScrollRect";

    //Event
    public const string E_StartUp = "E_StartUp";
    /// <summary>
    /// Event identifiers keep the E_ prefix in both name and value, from E_StartUp through
    /// E_SpeedUp.
    /// </summary>
    public const string E_EnterScene = "E_EnterScene";
    public const string E_ExitScene = "E_ExitScene";
    public const string E_StartLevel = "E_StartLevel";
    public const string E_EndLevel = "E_EndLevel";
    public const string E_OpenLoading = "E_OpenLoading";
    public const string E_OpenLoadingAdd = "E_OpenLoadingAdd";
    public const string E_UIMapSelect = "E_UIMapSelect";
    public const string E_UILevelSelect = "E_UILevelSelect";
    public const string E_UICarSelect = "E_UICarSelect";
    public const string E_UIUpgrade = "E_UIUpgrade";
    public const string E_OpenUpgrade = "E_OpenUpgrade";
    public const string E_UIShop = "E_UIShop";
    public const string E_Pause = "E_Pause";
    public const string E_UIWin = "E_UIWin";
    public const string E_UILost = "E_UILost";
    public const string E_UISign = "E_UISign";
    public const string E_UIAchievement = "E_UIAchievement";
    public const string E_SignTips = "E_SignTips";
    public const string E_AboutUs = "E_AboutUs";
    public const string E_UILoading = "E_UILoading";
    public const string E_UpdataCions = "E_UpdataCions";
    public const string E_GetAchieve = "E_GetAchieve";
    public const string E_AchieveTips = "E_AchieveTips";
    public const string E_UpdataUI = "E_UpdataUI";
    public const string E_CloseUI = "E_CloseUI";
    public const string E_GameWin = "E_GameWin";
    public const string E_GameLost = "E_GameLost";
    public const string E_JumpAward = "E_JumpAward";
    public const string E_Face = "E_Face";
    public const string E_UpgradeCar = "E_UpgradeCar";
    public const string E_GetTargetPos = "E_GetTargetPos";
    public const string E_SpeedUp = "E_SpeedUp";
    /// <summary>
    /// Unlike the other groups, PAGE_ values are short lowercase words that differ from their
    /// names, and PAGE_FAIL holds "failed", so searching for a page by its value needs the literal
    /// text.
    /// </summary>
    public const string PAGE_HOME = "home";
    public const string PAGE_MAIN = "main";
    public const string PAGE_PAUSE = "pause";
    public const string PAGE_EXIT = "exit";
    public const string PAGE_SUCCESS = "success";
    public const string PAGE_FAIL = "failed";
    public const string PAGE_GIFT = "gift";
    public const string PAGE_SIGNIN = "signin";
    public const string PAGE_END = "end";
    public const string PAGE_FREE = "free";

    /// <summary>
    /// The S_ group returns to strings identical to their constant names, prefix included, through
    /// S_VersionName.
    /// </summary>
    public const string S_BuyDiams = "S_BuyDiams";
    public const string S_VideoBack = "S_VideoBack";
    public const string S_HasVideo = "S_HasVideo";
    public const string S_HasInterstitial = "S_HasInterstitial";
    public const string S_NoAwardAds = "S_NoAwardAds";
    public const string S_GetGift = "S_GetGift";
    public const string S_RemoveadAds = "S_RemoveadAds";
    public const string S_GoodComment = "S_GoodComment";
    public const string S_PayClose = "S_PayClose";
    public const string S_OpenAboutUs = "S_OpenAboutUs";
    public const string S_PayError = "S_PayError";
    public const string S_RedeemCode = "S_RedeemCode";
    public const string S_RedeemCodeErr = "S_RedeemCodeErr";
    public const string S_CommentBack = "S_CommentBack";
    public const string S_VersionName = "S_VersionName";
}
