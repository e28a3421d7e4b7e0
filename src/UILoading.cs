/*
 * Keeps a loading overlay alive across scene loads, fades out a logo after a three-second delay,
 * and on Android turns the back key into a press-twice-to-exit control. The first press shows the
 * tips object and opens a three-second window timed in Update; a second press within that window
 * calls DoExit on the current Android activity, while expiry of the window resets the count. Two
 * events hide or show the loading background.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UILoading : View {
    public GameObject loadingBg1;
    public GameObject tips;
    public override string Name
    {
        get { return "V_UILoading"; }
    }
    /// <summary>
    /// Only ever 0 or 1: whether the first back press has happened inside the current window.
    /// </summary>
    float backPressCount;
    public Transform rrgLogo;
    private bool fading;
    private float time;
    private float alpha = 1f;
    private float fadingSpeed = 1f;
	// Use this for initialization
	void Awake () {
        DontDestroyOnLoad(gameObject);     
	}
    private void Start()
    {
        StartCoroutine(logo());
    }
    // Update is called once per frame
    void Update ()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (backPressCount == 0)
                {
                    tips.SetActive(true);
                    backPressCount++;
                    // Starts the timer that closes the window in the block below.
                    fading = true;
                }
                else
                {
                    tips.SetActive(false);
                    backPressCount = 0;
                    time = 0;
                    fading = false;
                    // Goes through the Unity player's Java class to reach the running activity and
                    // invoke its DoExit method.
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("DoExit");
                }
            }
        }
        if (fading)
        {
            time += Time.deltaTime;
            // Uses scaled game time, so the three-second window stretches or stops with
            // Time.timeScale.
            if (time >= 3.0f)
            {
                tips.SetActive(false);
                backPressCount = 0;
                time = 0;
                fading = false;
            }
        }
	}

    /// <summary>
    /// WaitForSecondsRealtime ignores time scale for the delay; afterwards alpha drops by
    /// fadingSpeed per second, so at speed 1 the fade lasts about one second before the logo and
    /// background are hidden.
    /// </summary>
    IEnumerator logo()
    {
        yield return new WaitForSecondsRealtime(3.0f);
        while (alpha > 0)
        {
            alpha -= Time.deltaTime * fadingSpeed;
            rrgLogo.GetComponent<Image>().color = new Color(255, 255, 255, alpha);
            yield return new WaitForEndOfFrame();
        }
        rrgLogo.gameObject.SetActive(false);
        loadingBg1.SetActive(false);
    }

    #region 游戏事件
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_OpenLoading");
        AttentionEvents.Add("E_OpenLoadingAdd");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_OpenLoading");
        AttentionEvents.Remove("E_OpenLoadingAdd");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            // "E_OpenLoading" hides the background and "E_OpenLoadingAdd" shows it again.
            case "E_OpenLoading":
                loadingBg1.SetActive(false);
                break;
            case "E_OpenLoadingAdd":
                loadingBg1.SetActive(true);
                break;
        }
    }

    #endregion
}
