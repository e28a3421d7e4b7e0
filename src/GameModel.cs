/*
 * Holds the game-wide state under the model name M_GameModel: coins, elapsed time, whether a level
 * is running, and saved level and map progress. Initialize loads progress and the sound switches
 * from Saver. StartLevel records which level and map are being played. EndLevel compares that
 * level with saved progress, saves any advance and writes the BackScene preference that picks the
 * screen to return to. Level and map indexes use -1 for none, and each map holds twelve levels.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 游戏中的主要参数
/// </summary>
public class GameModel : Model
{
	private int m_gold;
    private bool m_IsPlaying;
	private int m_gameTime;
    /// <summary>
    /// Highest cleared level index, -1 when nothing is cleared; only Initialize, EndLevel and
    /// ClearProgress change it.
    /// </summary>
    private int m_LevelProgress = -1; //进度
    private int m_PlayLevelIndex = -1; //当前游戏中关卡
    /// <summary>
    /// Derived from level progress as (progress + 1) / 12, so -1 gives 0 and 11 gives 1.
    /// </summary>
    private int m_MapProgress = -1; //地图进度
    private int m_PlayMapIndex = -1; //场景关卡
    private bool m_isSuccess = true;

    public GameModel()
    {

    }

    public override string Name
    {
        get { return "M_GameModel"; }
    }

    public bool IsSuccess
    {
        get { return m_isSuccess; }
        set { m_isSuccess = value; }
    }

	/// <summary>
	/// 钱币属性
	/// </summary>
	public int Gold
	{
		get { return m_gold; }
		set { m_gold = value; }
	}

	/// <summary>
	/// 游戏时间
	/// </summary>
	public int GameTime
	{
		get{ return m_gameTime; }
		set{ m_gameTime = value; }
	}

	/// <summary> 
	/// 地图数量
	/// </summary>
	public int MapCount
	{
		get{ return 5; }
	}

    /// <summary>
    /// 此时进度
    /// </summary>
    public int LevelProgress
    {
        get
        {
            return m_LevelProgress;
        }
    }

    /// <summary>
    /// 此时地图进度
    /// </summary>
    public int MapProgress
    {
        get
        {
            return m_MapProgress;
        }
    }

    /// <summary>
    /// 此时游戏中关卡
    /// </summary>
    public int PlayLevelIndex
    {
        get
        {
            return m_PlayLevelIndex;
        }
    }

    /// <summary>
    /// 此时游戏中地图
    /// </summary>
    public int PlayMapIndex
    {
        get
        {
            return m_PlayMapIndex;
        }
    }
    public bool IsPlaying
    {
        get
        {
            return m_IsPlaying;
        }

        set
        {
            m_IsPlaying = value;
        }
    }
    public void Initialize()
    {
	    // Level progress comes from Saver, but the map is derived from it rather than read; a
	    // saved 23 gives (23 + 1) / 12 = 2.
	    m_LevelProgress = Saver.GetLevelProgress();
	    m_MapProgress = (m_LevelProgress + 1) / 12;
        Debug.Log("m_LevelProgress  :" + m_LevelProgress);
        Debug.Log("m_MapProgress  :" + m_MapProgress);
        // The switches are stored as strings; only the exact text "true" turns sound on, and any
        // other value mutes it.
        if (Saver.GetMusicSwitch() == "true")
        {
            Game.Instance.Sound.MusicVolume = 1f;
        }
        else
        {
            Game.Instance.Sound.MusicVolume = 0f;
        }
        if (Saver.GetVolumeSwitch() == "true")
        {
            Game.Instance.Sound.EffectVolume = 1f;
            Game.Instance.Sound.CarVolume = 1f;
        }
        else
        {
            Game.Instance.Sound.EffectVolume = 0f;
            Game.Instance.Sound.CarVolume = 0f;
        }
    }
    /// <summary>
    /// 开始关卡。
    /// </summary>
    /// <param name="levelIndex">Level index.</param>
    public void StartLevel(int levelIndex)
    {
        
        m_PlayLevelIndex = levelIndex;
        // Integer division groups twelve levels per map: level 10 gives 11 / 12 = 0, and level 11
        // gives 12 / 12 = 1.
        m_PlayMapIndex = (levelIndex + 1) / 12;
    }
	/// <summary>
	/// 启动时间
	/// </summary>
	/// <returns>The starts.</returns>
	IEnumerator TimeStarts()
	{
		// Runs through once: it waits one second and adds one to the game time, without looping.
		yield return new WaitForSeconds(1f);
		m_gameTime++;
	}

    /// <summary>
    /// 结束关卡
    /// </summary>
    public void EndLevel(bool isSuccess)
    {
        // Progress is saved only for a win on a level beyond the current record; replaying a level
        // already cleared falls to the last branch.
        if (isSuccess && PlayLevelIndex > LevelProgress) {
            m_LevelProgress = PlayLevelIndex;
            m_MapProgress = (PlayLevelIndex + 1) / 12;
            Saver.SetLevelProgress(PlayLevelIndex);
            Saver.SetMapProgress(m_MapProgress);
            // Achievement slot 0 gets the number of cleared levels and slot 2 the map progress
            // plus one; clearing level 11 stores 12 and 2.
            Saver.SetAchieveProgress(0, m_LevelProgress + 1);
            Saver.SetAchieveProgress(2, m_MapProgress + 1);
            // 11, 23, 35, 47 and 59 are the last level of each of the five 12-level maps. Clearing
            // one sets BackScene to the map, so the menu opens the map screen.
            switch (m_LevelProgress)
            {
                case 11:
                    PlayerPrefs.SetString("BackScene", "Map");
                    break;
                case 23:
                    PlayerPrefs.SetString("BackScene", "Map");
                    break;
                case 35:
                    PlayerPrefs.SetString("BackScene", "Map");
                    break;
                case 47:
                    PlayerPrefs.SetString("BackScene", "Map");
                    break;
                case 59:
                    PlayerPrefs.SetString("BackScene", "Map");
                    break;
                default:
                    // The CarLvFull key is per car, built from the selected car index; any stored
                    // value other than 3 sends the player to Upgrade.
                    if (PlayerPrefs.GetInt("CarLvFull" + Saver.GetSelect ("CarSelect"), 0) != 3)
                    {
                        PlayerPrefs.SetString("BackScene", "Upgrade");
                    }
                    else
                    {
                        PlayerPrefs.SetString("BackScene", "Level");
                    }

                    break;
            }
        }
        else if (!isSuccess)
        {
            // A loss clears IsSuccess, and only the IsSuccess setter can set it back to true.
            m_isSuccess = false;
            if (PlayerPrefs.GetInt ("CarLvFull" + Saver.GetSelect ("CarSelect"), 0) != 3)
            {
                PlayerPrefs.SetString("BackScene", "Upgrade");
            }
            else
            {
                // After a loss the fallback screen is Car rather than Level.
                PlayerPrefs.SetString ("BackScene", "Car");
            }
        }
        else
        {
            if ( PlayerPrefs.GetInt("CarLvFull" + Saver.GetSelect ("CarSelect"), 0) != 3)
            {
                PlayerPrefs.SetString("BackScene", "Upgrade");
            }
            else
            {
                PlayerPrefs.SetString("BackScene", "Level");
            }
        }
        // Every path ends the running state, which stops the canvas timers that loop while
        // IsPlaying is true.
        m_IsPlaying = false;
    }

    /// <summary>
    /// 清除进度
    /// </summary>
    public void ClearProgress()
    {
        // Resets progress to -1 both in memory and in Saver, so a later Initialize reads -1 and
        // derives map 0.
        m_IsPlaying = false;
        m_PlayLevelIndex = -1;
        m_LevelProgress = -1;
        m_MapProgress = -1;
        Saver.SetLevelProgress(-1);
        Saver.SetMapProgress(-1);
    }
}
