/*
 * Keeps per-level counters under the model name M_LevelModel: elapsed game time and remaining
 * fuel, both settable, plus a read-only distance. Two coroutines each wait one second and then
 * change their counter by one, time up and fuel down, once per run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 游戏中的主要参数
/// </summary>
public class LevelModel : Model
{
    private float m_GameTime; //游戏时间
    private float m_FuelTime; //燃料剩余时间

    private int m_Distance;
    private int m_Golds;

    public LevelModel()
    {

    }

    public override string Name
    {
        get { return "M_LevelModel"; }
    }

    /// <summary>
    /// 游戏时间
    /// </summary>
    public float GameTime
    {
        get{ return m_GameTime; }
        set{ m_GameTime = value; }
    }

    /// <summary>
    /// 燃料剩余时间
    /// </summary>
    public float FuelTime
    {
        get
        {
            return m_FuelTime;
        }

        set
        {
            m_FuelTime = value;
        }
    }

    /// <summary>
    /// 距离
    /// </summary>
    public int Distance
    {
        get
        {
            return m_Distance;
        }
    }

    public void StartCounting()
    {
        
    }

    IEnumerator TimeStarts()
    {
        yield return new WaitForSeconds(1);
        m_GameTime++;
    }

    IEnumerator FuelStarts()
    {
        yield return new WaitForSeconds(1);
        m_FuelTime--;
    }
}
