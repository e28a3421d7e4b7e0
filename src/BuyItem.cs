/*
 * Holds only the references of one shop item for other code to fill, with no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店中的一个商品，字段由 UIShop 填写
/// </summary>
public class BuyItem : MonoBehaviour
{
    public Image Img_GetCionsIcon;
    public GameObject Btn_Buy;
    public GameObject Img_BuyCionsIcon;
    public Text txt_BuyCount;
    public Text txt_BuyPrice;
    public GameObject Img_Add;
    public Text txt_AddNum;
}
