/*
 * Init hides each part whose value in the args is null and shows the rest, then assigns all four
 * values. One prefab can thus show any mix of icon, counts and car picture.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得奖励动画：金币/钻石图标和数量，车辆图片
/// </summary>
public class GetAnimation : MonoBehaviour
{
    public Image img_Coins;
    public Text txt_Num;
    public Image img_Car;
    public Text txt_Num2;

    public void Init(GetAnimationArgs args)
    {
        img_Coins.gameObject.SetActive(args.img_coins != null);
        txt_Num.gameObject.SetActive(args.num != null);
        img_Car.gameObject.SetActive(args.img_car != null);
        txt_Num2.gameObject.SetActive(args.num2 != null);
        img_Coins.sprite = args.img_coins;
        txt_Num.text = args.num;
        img_Car.sprite = args.img_car;
        txt_Num2.text = args.num2;
    }
}
