/*
 * Keeps a running game clock in seconds, seeded from a web time service at startup and advanced by
 * one each second by a coroutine. Awake uses that time for the daily sign-in rollover stored
 * through Saver, counts launches, and on first run sets a gift deadline one day ahead. Once the
 * clock reaches that deadline, the gift flag is set. GameTime exposes the current value.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections;
using System.Net;
using System.Text;

public class Timer : Singleton<Timer>
{
    /// <summary>
    /// After Awake seeds it, only RegisterTime changes this value.
    /// </summary>
    private long m_GameTime;
    private long firstRunTime;
    // 网络时间服务地址（检视面板可改）
    public string timeUrl = "https://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=2";
	
	public long GameTime
	{
		get { return m_GameTime; }
	}

	protected override void Awake ()
	{
		base.Awake ();
		// The web request blocks until the response arrives, and its exceptions are not caught
		// here, so a failure ends Awake before the sign-in logic runs.
		m_GameTime = GetRegisterNetworkTime();
		//计算当前时间和上次記录时间相差多少天，超过一天或签到满七次时重置签到次数
		if (m_GameTime >= long.Parse(Saver.GetUpdateTime()))
		{
			long elapsed = m_GameTime - long.Parse(Saver.GetUpdateTime());
			// Whole days past the stored boundary. For example, elapsed = 90000 gives days = 1.
			long days = elapsed / 24 /60 / 60;
			if (days > 0 || Saver.GetSignIn() == 7)
			{
				Saver.SetSignIn(0);
			}

            //能够签到
            Saver.SetSignIsTime("true");
            //游戏天数+1
            Saver.SetGameDays(Saver.GetGameDays() + 1);
			// Moves the boundary forward by days+1 days, keeping its time of day and putting it
			// after now. For example, boundary B with now B+90000 gives a new boundary of
			// B+172800.
			Saver.SetUpdateTime((long.Parse(Saver.GetUpdateTime()) + 60 * 60 * 24 * (days + 1)).ToString());
		}
		// Started after the sign-in check, so that check compares against the unadvanced seed
		// time.
		StartCoroutine(RegisterTime());

        // Launch counter, defaulting to 0 on the first read.
        PlayerPrefs.SetInt("RunGameNum", PlayerPrefs.GetInt("RunGameNum", 0) + 1);
        if (Saver.GetIsFirstRun() == "true")
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // With no network, the deadline is based on the local time Saver provides.
                firstRunTime = Saver.GetNowTime();
            }
            else
            {
                firstRunTime = m_GameTime;
            }
            // 86400 seconds is one day, so the deadline falls 24 hours after the first run's start
            // time.
            PlayerPrefs.SetString("giftCountDown", (firstRunTime + 86400).ToString());
        }
        if(m_GameTime >= long.Parse(PlayerPrefs.GetString("giftCountDown")))
        {
            PlayerPrefs.SetInt("GetGift3", 3);
        }
	}

    /*
     * 连接远程服务器获取网络时间(香港天文台报时)
     * 返回系统当前时间，如：1334973939
     */    
    public long GetRegisterNetworkTime()   
    {
        string str = this.GetWebClient(timeUrl);        
        string[] parts = str.Split('=');  
        if (parts.Length < 2 || parts[1].Length < 10)
        {
            throw new FormatException("Unexpected time service response.");
        }
        // Takes the first ten characters after the first '='. Example: "a=1334973939xyz" splits so
        // parts[1] is "1334973939xyz", and the substring parses to 1334973939.
        string time = parts[1].Substring(0,10);
        long seconds;
        // NumberStyles.None accepts digits only, so a sign, space or decimal point among those ten
        // characters fails the parse.
        if (!long.TryParse(time, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out seconds))
        {
            throw new FormatException("Unexpected time service response.");
        }
        return seconds;
    }
	
	private string GetWebClient(string url)    
    {
		using WebClient webClient = new WebClient();  
		Stream myStream = webClient.OpenRead(url);  
		using StreamReader reader = new StreamReader(myStream, Encoding.GetEncoding("utf-8"));  
		// Reads the whole response body as UTF-8 text.
		string htmlCode = reader.ReadToEnd();  
		myStream.Close();  
		return htmlCode;
    }
	
	private IEnumerator RegisterTime()
	{
		while(true)
		{
			// WaitForSeconds uses scaled time, so this clock slows or stops with Time.timeScale.
			m_GameTime ++;
			yield return new WaitForSeconds(1f);
		}
	}

    /*
     * 数字变化计数器
     */
    private IEnumerator StarDynamicNum(float waitTime)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + waitTime)
        {
            yield return null;
        }
    }
}
