/*
 * Init shows only the parts whose args are non-null, then assigns all three. One prefab can thus
 * show an icon with a count, a tip, or both.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得资源动画：图标和数量，或提示文字
/// </summary>
public class GetResAnim : MonoBehaviour
{
    public Image img_ResIcon;
    public Text txt_ResCount;
    public Text txt_Tips;

    public void Init(GetResAnimArgs args)
    {
        img_ResIcon.gameObject.SetActive(args.img_resIcon != null);
        txt_ResCount.gameObject.SetActive(args.resCount != null);
        txt_Tips.gameObject.SetActive(args.tipsInfo != null);
        img_ResIcon.sprite = args.img_resIcon;
        txt_ResCount.text = args.resCount;
        txt_Tips.text = args.tipsInfo;
    }
}
