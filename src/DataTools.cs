/*
 * Loads comma-separated text tables from Unity Resources into nested string dictionaries and
 * exposes typed getters for their columns. Init loads each of the five static tables once,
 * ReleaseData drops them, and every getter reads a table that Init must already have filled. Each
 * table maps a row's first-cell text to that row's header-to-cell dictionary. Getters turn their
 * int argument into that text key and parse the cell with int.Parse or float.Parse. StaticData
 * walks these getters to build its typed records.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class DataTools
{

	private const string path = "Assets/HillRacing/Resources/Data/";

	#region 加载数据表数据
	/// <summary>
	/// Each table is null until Init loads it and again after ReleaseData; a getter called on a
	/// null table throws NullReferenceException.
	/// </summary>
	public static Dictionary<string, Dictionary<string, string>> dataCarInfo = null;
    public static Dictionary<string, Dictionary<string, string>> dataShopInfo = null;
    public static Dictionary<string, Dictionary<string, string>> dataLevelInfo = null;
    public static Dictionary<string, Dictionary<string, string>> dataAchieveInfo = null;
    public static Dictionary<string, Dictionary<string, string>> dataUpgradeInfo = null;
    #endregion

    public static void Init()
	{
		// Only tables that are still null are loaded, so a second Init reuses what is already in
		// memory, while an Init after ReleaseData reads every table again.
		if(dataCarInfo == null)
		{
			dataCarInfo = LoadData(path, "CarInfo");
		}
        if (dataShopInfo == null)
        {
            dataShopInfo = LoadData(path, "ShopInfo");
        }
        if (dataLevelInfo == null)
        {
            dataLevelInfo = LoadData(path, "LevelInfo");
        }
        if (dataAchieveInfo == null)
        {
            dataAchieveInfo = LoadData(path, "AchievementInfo");
        }
        if (dataUpgradeInfo == null)
        {
            dataUpgradeInfo = LoadData(path, "UpgradeInfo");
        }
    }

    //不使用时要释放数据表内存
    public static void ReleaseData()
	{
		// Dropping the references lets the garbage collector reclaim the tables once no caller
		// holds them; any getter fails until Init runs again.
		dataCarInfo = null;
        dataShopInfo = null;
        dataLevelInfo = null;
        dataAchieveInfo = null;
        dataUpgradeInfo = null;
	}

    /*
     *读取数据表
     * */
    public static Dictionary<string, Dictionary<string, string>> LoadData(string sPath, string sName)
    {
        // Outer key is a row's first cell; inner dictionary maps each header name to that row's
        // cell text.
        Dictionary<string, Dictionary<string, string>> dic = new Dictionary<string, Dictionary<string, string>>();

        //使用Unity的Resources.Load(必须在项目的Resources目录下)来读入数据表
        TextAsset ta = Resources.Load("Data/" + sName, typeof(TextAsset)) as TextAsset;
        // Resources.Load yields null when no TextAsset of that name exists, so this call then
        // throws NullReferenceException.
        string data = ta.ToString();

        // Cells are later split on ',' with no quoting, so no cell can itself contain a comma.
        string[] arrLine = data.Split('\n');
        string line;

        string[] keyArr = null;
        Dictionary<string, string> dataDic = null;
        for (int i = 0; i < arrLine.Length; i++)
        {
            line = arrLine[i];
            if (line == null || line == string.Empty || line.Length < 3)
                continue;

            if (i == 0)
            {
                // Header cells become the column keys for every later row.
                int keyLength = line.Split(',').Length;
                keyArr = new string[keyLength];
                for (int j = 0; j < keyLength; j++)
                {
                    keyArr[j] = line.Split(',')[j];
                }
            }
            else if (i >= 1)
            {
                int dataLength = line.Split(',').Length;
                dataDic = new Dictionary<string, string> { };
                for (int m = 0; m < dataLength; m++)
                {
                    // Cell m is stored under header m, so a row with more cells than the header
                    // throws IndexOutOfRangeException, and a shorter row just lacks the trailing
                    // columns. Example: header "id,a,b" and row "3,x,y" give dic["3"] = {id:"3",
                    // a:"x", b:"y"}.
                    dataDic.Add(keyArr[m], line.Split(',')[m]);
                }
                // The first cell becomes the row key; a second row with the same first cell makes
                // Add throw ArgumentException.
                dic.Add(line.Split(',')[0], dataDic);
            }
        }
        return dic;
    }

    #region CarInfo
    public static int GetCarListLength()
	{
		// Count is the number of data rows; the header is not included.
		return dataCarInfo.Count;
	}

	public static int GetCarID(int index)
	{
		// index + "" turns the number into its text, so index picks the row whose first cell is
		// that text, not a position. A missing row throws KeyNotFoundException, and a non-integer
		// cell makes int.Parse throw FormatException.
		return int.Parse(dataCarInfo[index + ""] ["id"].ToString());
	}

	public static string GetCarName(int index)
	{
		// Column names passed here must match the header text of the car table exactly, including
		// case and spacing.
		return dataCarInfo[index + ""] ["名字"].ToString();
	}

	public static float GetCarMass(int index)
	{
		// float.Parse reads the cell with the current culture's number format.
		return float.Parse(dataCarInfo[index + ""] ["车身质量"].ToString());
	}

	public static float GetWheelFriction(int index)
	{
		return float.Parse(dataCarInfo[index + ""] ["车轮摩擦力"].ToString());
	}

	public static float GetWheelBounciness(int index)
	{
		return float.Parse(dataCarInfo[index + ""] ["车轮弹性"].ToString());
	}

	public static float GetMotorPower(int index)
	{
		return float.Parse(dataCarInfo[index + ""] ["马达功率"].ToString());
	}

	public static float GetMaxSpeed(int index)
	{
		return float.Parse(dataCarInfo[index + ""] ["最大速度"].ToString());
	}

	public static float GetSpeedUp(int index)
	{
		return float.Parse(dataCarInfo[index + ""] ["瞬间提速"].ToString());
	}

	public static float GetDampingRatio(int index)
	{
		return float.Parse(dataCarInfo[index + ""] ["悬挂阻尼"].ToString());
	}

	public static float GetFrequency(int index)
	{
		return float.Parse(dataCarInfo[index + ""] ["悬挂频率"].ToString());
	}

	public static float GetRotateForce(int index)
	{
		return float.Parse(dataCarInfo[index + ""] ["车身旋转力"].ToString());
	}

	public static float GetFuelTime(int index)
	{
		return float.Parse(dataCarInfo[index + ""] ["初始油时间"].ToString());
	}

	public static int GetCarStar(int index)
	{
		return int.Parse(dataCarInfo[index + ""] ["车辆星级"].ToString());
	}

	public static int GetEngineMaxLv(int index)
	{
		return int.Parse(dataCarInfo[index + ""] ["引擎最大等级"].ToString());
	}

	public static int GetSuspensionMaxLv(int index)
	{
		return int.Parse(dataCarInfo[index + ""] ["悬浮最大等级"].ToString());
	}

	public static int GetWheelMaxLv(int index)
	{
		return int.Parse(dataCarInfo[index + ""] ["轮胎最大等级"].ToString());
	}

	public static int GetFuelMaxLv(int index)
	{
		return int.Parse(dataCarInfo[index + ""] ["油箱最大等级"].ToString());
	}

	public static int GetCarPrice(int index)
	{
		return int.Parse(dataCarInfo[index + ""] ["车辆购买价格"].ToString());
	}

	public static int GetUpgradeEngineData(int index)
	{
		return int.Parse(dataCarInfo[index + ""] ["升级引擎基础数值"].ToString());
	}

	public static int GetUpgradeSuspensionData(int index)
	{
		return int.Parse(dataCarInfo[index + ""] ["升级悬浮基础数值"].ToString());
	}

	public static int GetUpgradeWheelData(int index)
	{
		return int.Parse(dataCarInfo[index + ""] ["升级轮胎基础数值"].ToString());
	}

	public static int GetUpgradeFuelData(int index)
	{
        return int.Parse(dataCarInfo[index + ""] ["升级油箱基础数值"].ToString());
	}

    public static string GetCarInfo(int index)
    {
        // Text columns are returned as stored, without parsing.
        return dataCarInfo[index + ""]["汽车介绍"].ToString();
    }
    #endregion

    #region ShopInfo
    //返回一级数据列表数
    public static int GetShopListLength()
    {
        // Same row-key rules as the car table: getters take the row's first-cell value, not its
        // position.
        return dataShopInfo.Count;
    }

    //返回ShopInfoID
    public static int GetShopID(int index)
    {
        return int.Parse(dataShopInfo[index + ""]["id"].ToString());
    }

    public static float GetBuyGoldsNum(int index)
    {
        return float.Parse(dataShopInfo[index + ""]["购买金币数量"].ToString());
    }

    public static float GetFreeGoldsNum(int index)
    {
        return float.Parse(dataShopInfo[index + ""]["额外赠送金币"].ToString());
    }

    public static int GetBuyGoldsPrice(int index)
    {
        return int.Parse(dataShopInfo[index + ""]["购买金币价格"].ToString());
    }

    public static int GetBuyDiamsNum(int index)
    {
        return int.Parse(dataShopInfo[index + ""]["购买钻石数量"].ToString());
    }

    public static int GetFreeDiamsNum(int index)
    {
        return int.Parse(dataShopInfo[index + ""]["额外赠送钻石"].ToString());
    }

    public static int GetBuyDiamsPrice(int index)
    {
        return int.Parse(dataShopInfo[index + ""]["购买钻石价格"].ToString());
    }
    #endregion

    #region LevelInfo
    public static int GetLevelListLength()
    {
        // Count of data rows in the level table, header excluded.
        return dataLevelInfo.Count;
    }

    public static int GetLevelID(int index)
    {
        return int.Parse(dataLevelInfo[index + ""]["id"].ToString());
    }

    public static int GetLevelOneStarTime(int index)
    {
        return int.Parse(dataLevelInfo[index + ""]["一星通关时间"].ToString());
    }

    public static int GetLevelTwoStarTime(int index)
    {
        return int.Parse(dataLevelInfo[index + ""]["二星通关时间"].ToString());
    }

    public static int GetLevelThreeStarTime(int index)
    {
        return int.Parse(dataLevelInfo[index + ""]["三星通关时间"].ToString());
    }

    public static int GetLevelLength(int index)
    {
        return int.Parse(dataLevelInfo[index + ""]["关卡长度"].ToString());
    }

    public static int GetAwardGem(int index)
    {
        return int.Parse(dataLevelInfo[index + ""]["通关钻石奖励"].ToString());
    }
    #endregion

    #region AchieveInfo
    public static int GetAchieveListLength()
    {
        // Count of data rows in the achievement table, header excluded.
        return dataAchieveInfo.Count;
    }

    public static int GetAchieveID(int index)
    {
        return int.Parse(dataAchieveInfo[index + ""]["id"].ToString());
    }

    public static string GetAchieveName(int index)
    {
        // Returns the raw cell text; nothing here checks its content.
        return dataAchieveInfo[index +""]["成就名称"].ToString();
    }

    public static string GetAchieveGoal(int index)
    {
        return dataAchieveInfo[index + ""]["条件"].ToString();
    }

    public static string GetAchieveAward(int index)
    {
        return dataAchieveInfo[index + ""]["奖励"].ToString();
    }

    public static string GetAchieveInfo(int index)
    {
        return dataAchieveInfo[index + ""]["说明"].ToString();
    }
    #endregion

    #region UpgradeInfo
    public static int GetUpgradeListLength()
    {
        // Count of data rows in the upgrade table, header excluded.
        return dataUpgradeInfo.Count;
    }

    public static int GetUpgradeID(int index)
    {
        return int.Parse(dataUpgradeInfo[index + ""]["id"].ToString());
    }

    public static float GetUpgradeParameter(int index)
    {
        // Parsed with float.Parse, so the cell may hold a decimal value.
        return float.Parse(dataUpgradeInfo[index + ""]["升级提升参数"].ToString());
    }
    #endregion
}
