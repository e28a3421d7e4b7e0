/*
 * Builds typed, id-keyed dictionaries of car, shop, level, achievement and upgrade records once at
 * startup from the text tables. Awake first registers the singleton, then has DataTools load the
 * tables, then runs the five Init methods. Each Init method walks row keys 1 to Count through
 * DataTools getters and stores one record per row. Other components read the results through the
 * CarInfo, ShopInfo, LevelInfo, AchieveInfo and UpgradeInfo properties, which hand out the
 * dictionaries this object holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticData : Singleton<StaticData>
{
    private CarInfo m_CarLock;
    private ShopInfo m_ShopLock;
    private LevelInfo m_LevelLock;
    private AchieveInfo m_AchieveLock;
    private UpgradeInfo m_UpgradeLock;

    /// <summary>
    /// Keyed by the number parsed from each row's id column, which is a separate lookup from the
    /// text row key used to read the row.
    /// </summary>
    private Dictionary<int, CarInfo> m_CarInfo = new Dictionary<int, CarInfo>();
    private Dictionary<int, ShopInfo> m_ShopInfo = new Dictionary<int, ShopInfo>();
    private Dictionary<int, LevelInfo> m_LevelInfo = new Dictionary<int, LevelInfo>();
    private Dictionary<int, AchieveInfo> m_AchieveInfo = new Dictionary<int, AchieveInfo>();
    private Dictionary<int, UpgradeInfo> m_UpgradeInfo = new Dictionary<int, UpgradeInfo>();

    protected override void Awake()
    {
        // base.Awake must run first so StaticData.Instance is set. DataTools.Init must come before
        // the Init methods, whose getters read the loaded tables.
        base.Awake();

        //初始化数据库
        DataTools.Init();

        InitCarInfo();
        InitShopInfo();
        InitLevelInfo();
        InitAchieveInfo();
        InitUpgradeInfo();
    }

    private void InitCarInfo()
    {
        int length = DataTools.GetCarListLength();
        // i runs 0 to length inclusive and skips 0, so it visits 1 to length; the table's row keys
        // must be exactly "1" to "Count". Example: rows keyed 1, 2, 3 give Count 3 and i takes 1,
        // 2, 3, while rows keyed 1, 2, 4 make the lookup for 3 throw KeyNotFoundException.
        for (int i = 0; i <= length; i++)
        {
            if (i == 0)
                continue;

            int id = DataTools.GetCarID(i);
            string name = DataTools.GetCarName(i);
            float carMass = DataTools.GetCarMass(i);
            float wheelFriction = DataTools.GetWheelFriction(i);
            float wheelBounciness = DataTools.GetWheelBounciness(i);
            float motorPower = DataTools.GetMotorPower(i);
            float maxSpeed = DataTools.GetMaxSpeed(i);
            float speedUp = DataTools.GetSpeedUp(i);
            float dampingRatio = DataTools.GetDampingRatio(i);
            float frequency = DataTools.GetFrequency(i);
            float rotateForce = DataTools.GetRotateForce(i);
            float fuelTime = DataTools.GetFuelTime(i);
            int carStar = DataTools.GetCarStar(i);
            int maxEngineLv = DataTools.GetEngineMaxLv(i);
            int maxSuspensionLv = DataTools.GetSuspensionMaxLv(i);
            int maxWheelLv = DataTools.GetWheelMaxLv(i);
            int maxFuelLv= DataTools.GetFuelMaxLv(i);
            int carPrice = DataTools.GetCarPrice(i);
            int engineData = DataTools.GetUpgradeEngineData(i);
            int suspensionData = DataTools.GetUpgradeSuspensionData(i);
            int wheelData = DataTools.GetUpgradeWheelData(i);
            int fuelData = DataTools.GetUpgradeFuelData(i);
            string carInfo = DataTools.GetCarInfo(i);
            // Add throws ArgumentException if two rows carry the same id, stopping Awake before
            // the remaining tables are built.
            m_CarInfo.Add(id, new CarInfo()
            {
                id = id,
                name = name,
                carMass = carMass,
                wheelFriction = wheelFriction,
                wheelBounciness = wheelBounciness,
                motorPower = motorPower,
                maxSpeed = maxSpeed,
                speedUp = speedUp,
                dampingRatio = dampingRatio,
                frequency = frequency,
                rotateForce = rotateForce,
                fuelTime = fuelTime,
                carStar = carStar,
                maxEngineLv= maxEngineLv,
                maxSuspensionLv = maxSuspensionLv,
                maxWheelLv = maxWheelLv,
                maxFuelLv = maxFuelLv,
                carPrice = carPrice,
                engineData= engineData,
                suspensionData = suspensionData,
                wheelData = wheelData,
                fuelData= fuelData,
                carInfo = carInfo
            });
        }
    }

    //返回车辆属性
    public CarInfo GetCarLock()
    {
        return m_CarLock;
    }

    /// <summary>
    /// Hands out the same dictionary this object holds, so a change made by one caller is seen by
    /// every other reader.
    /// </summary>
    public Dictionary<int, CarInfo> CarInfo
    {
        get { return m_CarInfo; }
    }

    private void InitShopInfo()
    {
        int length = DataTools.GetShopListLength();
        // Same 1-to-Count walk as InitCarInfo, so shop row keys must also run without gaps from
        // "1".
        for (int i = 0; i <= length; i++)
        {
            if (i == 0)
                continue;

            int id = DataTools.GetShopID(i);
            float buyGoldsNum = DataTools.GetBuyGoldsNum(i);
            float freeGoldsNum = DataTools.GetFreeGoldsNum(i);
            int buyGoldsPrice = DataTools.GetBuyGoldsPrice(i);
            int buyDiamsNum = DataTools.GetBuyDiamsNum(i);
            int freeDiamsNum = DataTools.GetFreeDiamsNum(i);
            int buyDiamsPrice = DataTools.GetBuyDiamsPrice(i);

            // Shop records are keyed by their parsed id; duplicate ids throw here.
            m_ShopInfo.Add(id, new ShopInfo()
            {
                id = id,
                buyGoldsNum = buyGoldsNum,
                freeGoldsNum = freeGoldsNum,
                buyGoldsPrice = buyGoldsPrice,
                buyDiamsNum = buyDiamsNum,
                freeDiamsNum = freeDiamsNum,
                buyDiamsPrice = buyDiamsPrice
            });
        }
    }

    public ShopInfo GetShopLock()
    {
        return m_ShopLock;
    }

    public Dictionary<int, ShopInfo> ShopInfo
    {
        get { return m_ShopInfo; }
    }

    private void InitLevelInfo()
    {
        int length = DataTools.GetLevelListLength();

        // Level rows follow the same 1-to-Count key rule; a gap throws KeyNotFoundException.
        for(int i = 0; i <= length; i++)
        {
            if (i == 0)
                continue;

            int id = DataTools.GetLevelID(i);
            int oneStarTime = DataTools.GetLevelOneStarTime(i);
            int twoStarTime = DataTools.GetLevelTwoStarTime(i);
            int threeStarTime = DataTools.GetLevelThreeStarTime(i);
            int levelLength = DataTools.GetLevelLength(i);
            int awardGem = DataTools.GetAwardGem(i);

            // Duplicate level ids make Add throw ArgumentException.
            m_LevelInfo.Add(id, new LevelInfo()
            {
                id = id,
                oneStarTime = oneStarTime,
                twoStarTime = twoStarTime,
                threeStarTime = threeStarTime,
                levelLength = levelLength,
                awardGem = awardGem
            });
        }
    }

    public LevelInfo GetLevelLock()
    {
        return m_LevelLock;
    }

    public Dictionary<int, LevelInfo> LevelInfo
    {
        get { return m_LevelInfo; }
    }


    private void InitAchieveInfo()
    {
        int length = DataTools.GetAchieveListLength();
        // Achievement rows follow the same 1-to-Count key rule.
        for(int i = 0; i <= length; i ++)
        {
            if (i == 0)
                continue;

            int id = DataTools.GetAchieveID(i);
            string name = DataTools.GetAchieveName(i);
            string info = DataTools.GetAchieveInfo(i);
            string goal = DataTools.GetAchieveGoal(i);
            string award = DataTools.GetAchieveAward(i);

            // Name, info, goal and award are kept as raw text from the table.
            m_AchieveInfo.Add(id, new AchieveInfo()
            {
                id = id,
                name = name,
                info = info,
                goal = goal,
                award = award
            });
        }
    }

    public AchieveInfo GetAchieveLock()
    {
        return m_AchieveLock;
    }

    public Dictionary<int, AchieveInfo> AchieveInfo
    {
        get { return m_AchieveInfo; }
    }


    private void InitUpgradeInfo()
    {
        int length = DataTools.GetUpgradeListLength();
        // Upgrade rows follow the same 1-to-Count key rule.
        for(int i = 0; i <= length; i++)
        {
            if (i == 0)
                continue;

            int id = DataTools.GetUpgradeID(i);
            float parameter = DataTools.GetUpgradeParameter(i);

            // One parameter per upgrade id; duplicate ids throw here.
            m_UpgradeInfo.Add(id, new UpgradeInfo()
            {
                id = id,
                parameter = parameter
            });
        }
    }

    public UpgradeInfo GetUpgradeLock()
    {
        return m_UpgradeLock;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy.
    /// </summary>
    public Dictionary<int, UpgradeInfo> UpgradeInfo
    {
        get { return m_UpgradeInfo; }
    }
}
