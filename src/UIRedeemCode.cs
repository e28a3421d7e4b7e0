/*
 * Runs a redeem-code dialog: it reads the code from an InputField, refuses an empty entry or a
 * repeat of the last submission, and hands the code to Saver.DoRedeemCode. The outcome returns as
 * "S_RedeemCode" or "S_RedeemCodeErr" events. The last submitted code is stored in PlayerPrefs
 * under "TempRedeemCode", so it persists between sessions and blocks resubmission until an error
 * clears it. Success adds diamonds and plays a reward animation; the panel itself toggles,
 * together with a banner, on "V_UIRedeemCode".
 */
using UnityEngine;
using UnityEngine.UI;
public class UIRedeemCode : View
{

    public InputField input;
    /// <summary>
    /// Focus state of the input on the previous frame, compared in Update to detect changes.
    /// </summary>
    bool focus;
    /// <summary>
    /// Holds the text captured at the last focus change, not the live field contents.
    /// </summary>
    string redeemCode;
    public override string Name
    {
        get { return "V_UIRedeemCode"; }
    }

    public void OnClickOk()
    {
        if (redeemCode == null || redeemCode == string.Empty)
        {
            Saver.GetTipsPlane("输入不能为空",transform);
            return;
        }
        // Submitting the same code again returns silently, with no message.
        if (PlayerPrefs.GetString("TempRedeemCode") == redeemCode)
        {
            return;
        }
        Debug.Log("redeemCode  :" + redeemCode);
        PlayerPrefs.SetString("TempRedeemCode", redeemCode);
        Saver.DoRedeemCode(redeemCode);
    }
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Both branches copy the text, so the code is captured whenever the field gains or loses
	/// focus; clicking the OK button takes focus away, which captures the typed code.
	/// </summary>
	private void Update () {
	    if (focus != input.isFocused && !focus)
	    {
	        redeemCode = input.text;
	    } 
        if (focus != input.isFocused && focus)
	    {   
	        redeemCode = input.text;
	    }
	    focus = input.isFocused;

	}

    public void Show()
    {
        gameObject.SetActive(true);
        // Only the field is cleared; redeemCode keeps the previous value until the next focus
        // change.
        input.text = string.Empty;
    }
    public void Hide()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        gameObject.SetActive(false);
    }

    #region 游戏事件
    public override void RegisterEvents()
    {
        AttentionEvents.Add("V_UIRedeemCode");
        AttentionEvents.Add("S_RedeemCode");
        AttentionEvents.Add("S_RedeemCodeErr");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("V_UIRedeemCode");
        AttentionEvents.Remove("S_RedeemCode");
        AttentionEvents.Remove("S_RedeemCodeErr");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "V_UIRedeemCode":
                if (gameObject.activeSelf)
                {
                    Saver.CloseBanner();
                    Hide();
                }
                else
                {
                    Show();
                    Saver.ShowBanner("main");
                }
                break;
            case "S_RedeemCode":
                // The event data must be a boxed int; diamonds granted are a hundred per unit,
                // e.g. 3 gives 300.
                int redeemNum = (int)data;
                int num = redeemNum * 100;           
                GameObject effectPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/Animation/GetResAnim"));
                GetResAnimArgs animArgs = new GetResAnimArgs();
                animArgs.img_resIcon = Resources.Load("Res/UI/diamond", typeof(Sprite)) as Sprite;
                animArgs.resCount = num.ToString();
                effectPrefab.GetComponent<GetResAnim>().Init(animArgs);
                effectPrefab.transform.SetParent(gameObject.transform);
                effectPrefab.transform.localPosition = new Vector3(0, 50, 0);
                effectPrefab.transform.localScale = Vector3.one;
                // The reward animation is removed after one second.
                Destroy(effectPrefab, 1.0f);
                // Adds the reward to the saved diamond total.
                Saver.SetDiams(Saver.GetDiams() + num);
                break;
            case "S_RedeemCodeErr":
                // The code was not redeemed, so the same code may be sent again.
                PlayerPrefs.SetString("TempRedeemCode", string.Empty);
                // On failure the message text is shown in the same animation prefab through
                // tipsInfo, with no icon or count set.
                string strData = data.ToString();
                GameObject prefab = (GameObject)Instantiate(Resources.Load("Prefabs/Animation/GetResAnim"));
                GetResAnimArgs anim = new GetResAnimArgs();
                anim.tipsInfo = strData;
                prefab.GetComponent<GetResAnim>().Init(anim);
                prefab.transform.SetParent(gameObject.transform);
                prefab.transform.localPosition = new Vector3(0, 50, 0);
                prefab.transform.localScale = Vector3.one;
                Destroy(prefab, 1.0f);
                break;
        }
    }

    #endregion
}
