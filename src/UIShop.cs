/*
 * Shop panel that lists four gold or four diamond packs, starts a payment through Saver.DoPay when
 * a pack is tapped, and grants the currency when the "S_BuyDiams" result event arrives. The type
 * passed with "E_UIShop" is stored in Type, and both Init and OnClickBuy switch on it. Product ids
 * link the request to the result: gold packs use their pack number 1-4, diamond packs add 4 to
 * give 5-8, and BuyGoldsDiams maps the key back to the pack. Gold amounts come from Saver, diamond
 * amounts straight from StaticData.ShopInfo, both indexed 1 to 4. Hide destroys the listed items,
 * so every Show rebuilds them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIShop : View
{
    public Image TitleName;
    public GameObject buyItem;
    public Transform grid;
    /// <summary>
    /// Set from the "E_UIShop" event data; only "Golds" and "Diams" build items, and any other
    /// value leaves the grid empty.
    /// </summary>
    string Type;
    public GameObject TipsPlane;
    public Text txt_Tips;
    public Button btn_Ok;
    public GameObject switchPay;
    public Text txt_AdTiP;
    /// <summary>
    /// Details of the most recent payment request, overwritten on each purchase click.
    /// </summary>
    private string productId = string.Empty;
    private string productName = string.Empty;
    private string productDesc = string.Empty;

    public override string Name
    {
        get { return "V_UIShop"; }
    }

    /// <summary>
    /// The parameter shadows the field of the same name; HandleEvent passes the field's value in.
    /// </summary>
    private void Init(string Type)
    {
        switch (Type)
        {
            case "Golds":
                TitleName.overrideSprite = Resources.Load("Res/ShopUI/buyBg_1", typeof(Sprite)) as Sprite;
                for (int i = 0; i < 4; i++)
                {
                    // num runs 1 to 4 to index ShopInfo and name the pack, while icon paths use
                    // the 0-based i; num is declared per iteration so each button's lambda keeps
                    // its own pack number.
                    int num = i + 1;
                    GameObject itemPrefab = Instantiate(buyItem);
                    itemPrefab.GetComponent<BuyItem>().Img_GetCionsIcon.overrideSprite = Resources.Load("Res/ShopUI/shop_gold_" + i, typeof(Sprite)) as Sprite;
                    itemPrefab.GetComponent<BuyItem>().Btn_Buy.GetComponent<Image>().overrideSprite = Resources.Load("Res/ShopUI/bt_buy2", typeof(Sprite)) as Sprite;
                    itemPrefab.GetComponent<BuyItem>().Btn_Buy.GetComponent<Button>().onClick.RemoveAllListeners();
                    itemPrefab.GetComponent<BuyItem>().Btn_Buy.GetComponent<Button>().onClick.AddListener(() => { OnClickBuy(num); });
                    itemPrefab.GetComponent<BuyItem>().Img_BuyCionsIcon.SetActive(true);
                    // The gold count comes from Saver, not directly from the static table as the
                    // price does.
                    itemPrefab.GetComponent<BuyItem>().txt_BuyCount.text = Saver.GetBuyGoldsNum(num).ToString();
                    itemPrefab.GetComponent<BuyItem>().txt_BuyPrice.text = Singleton<Game>.Instance.StaticData.ShopInfo[num].buyGoldsPrice.ToString();
                    // The bonus badge is shown only when the table lists free gold above zero,
                    // though its text comes from Saver.GetFreeGoldsNum.
                    if (Singleton<Game>.Instance.StaticData.ShopInfo[num].freeGoldsNum > 0)
                    {
                        itemPrefab.GetComponent<BuyItem>().txt_AddNum.text = Saver.GetFreeGoldsNum(num).ToString();
                        itemPrefab.GetComponent<BuyItem>().Img_Add.SetActive(true);
                    }
                    else
                    {
                        itemPrefab.GetComponent<BuyItem>().Img_Add.SetActive(false);
                    }
                    itemPrefab.transform.SetParent(grid);
                    itemPrefab.transform.localPosition = Vector3.zero;
                    itemPrefab.transform.localScale = Vector3.one;
                }
                break;
            case "Diams":
                TitleName.overrideSprite = Resources.Load("Res/ShopUI/buyBg_2", typeof(Sprite)) as Sprite;
                for (int i = 0; i < 4; i++)
                {
                    int num = i + 1;
                    GameObject itemPrefab = Instantiate(buyItem);
                    itemPrefab.GetComponent<BuyItem>().Img_GetCionsIcon.overrideSprite = Resources.Load("Res/ShopUI/shop_gem_" + i, typeof(Sprite)) as Sprite;
                    itemPrefab.GetComponent<BuyItem>().Btn_Buy.GetComponent<Image>().overrideSprite = Resources.Load("Res/ShopUI/bt_buy2", typeof(Sprite)) as Sprite;
                    itemPrefab.GetComponent<BuyItem>().Btn_Buy.GetComponent<Button>().onClick.RemoveAllListeners();
                    itemPrefab.GetComponent<BuyItem>().Btn_Buy.GetComponent<Button>().onClick.AddListener(() => { OnClickBuy(num); });
                    itemPrefab.GetComponent<BuyItem>().Img_BuyCionsIcon.SetActive(true);
                    // Diamond counts, prices and bonuses all come straight from
                    // StaticData.ShopInfo.
                    itemPrefab.GetComponent<BuyItem>().txt_BuyCount.text = Singleton<Game>.Instance.StaticData.ShopInfo[num].buyDiamsNum.ToString();
                    itemPrefab.GetComponent<BuyItem>().txt_BuyPrice.text = Singleton<Game>.Instance.StaticData.ShopInfo[num].buyDiamsPrice.ToString();
                    if (Singleton<Game>.Instance.StaticData.ShopInfo[num].freeDiamsNum > 0)
                    {
                        itemPrefab.GetComponent<BuyItem>().txt_AddNum.text = Singleton<Game>.Instance.StaticData.ShopInfo[num].freeDiamsNum.ToString();
                        itemPrefab.GetComponent<BuyItem>().Img_Add.SetActive(true);
                    }
                    else
                    {
                        itemPrefab.GetComponent<BuyItem>().Img_Add.SetActive(false);
                    }
                    itemPrefab.transform.SetParent(grid);
                    itemPrefab.transform.localPosition = Vector3.zero;
                    itemPrefab.transform.localScale = Vector3.one;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds the product name and description, then hands price, id, name and description to
    /// Saver.DoPay; nothing is granted here, only when the payment result arrives.
    /// </summary>
    public void OnClickBuy(int num)
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        switch (Type)
        {
            case "Golds":
                int buyGolds = Saver.GetBuyGoldsNum(num);
                int freeGolds = Saver.GetFreeGoldsNum(num);
                int price = Singleton<Game>.Instance.StaticData.ShopInfo[num].buyGoldsPrice;
                productId = num.ToString();
                productName = buyGolds + "金币";
                if (freeGolds <= 0)
                {
                    productDesc = "获得" + productName;
                }
                else
                {
                    // With a bonus the description shows bought, bonus and total, e.g. 500 bought
                    // and 100 free gives a total of 600.
                    buyGolds += freeGolds;
                    productDesc = "充值" + productName + "，赠送" + freeGolds + "金币" + "，获得" + buyGolds + "金币";
                }
                Saver.DoPay(price, productId, productName, productDesc);
                break;
            case "Diams":
                int buyDiams = Singleton<Game>.Instance.StaticData.ShopInfo[num].buyDiamsNum;
                int freeDiams = Singleton<Game>.Instance.StaticData.ShopInfo[num].freeDiamsNum;
                int buyPrice = Singleton<Game>.Instance.StaticData.ShopInfo[num].buyDiamsPrice;
                // Offset by 4 so diamond ids 5-8 never collide with gold ids 1-4.
                productId = (num + 4).ToString();
                productName = buyDiams + "宝石";
                if (freeDiams <= 0)
                {
                    productDesc = "获得" + buyDiams + "宝石";
                }
                else
                {
                    buyDiams += freeDiams;
                    productDesc = "充值" + productName + "，赠送" + freeDiams + "宝石" + "，获得" + buyDiams + "宝石";
                }
                Saver.DoPay(buyPrice, productId, productName, productDesc);
                break;
        }
    }
    /// <summary>
    /// Converts a payment key back to a pack: 1-4 are gold packs, 5-8 are diamond packs at
    /// ShopInfo[payKey - 4], e.g. key 6 reads ShopInfo[2]; any other key does nothing.
    /// </summary>
    public void BuyGoldsDiams(int payKey)
    {
        Debug.Log("-----------------------TempPayKey   :" + payKey);
        switch (payKey)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                int buyNum = Saver.GetBuyGoldsNum(payKey);
                int freeNum = Saver.GetFreeGoldsNum(payKey);
                int num = buyNum + freeNum;
                string resPath = "Res/UI/coin";
                Saver.GetResAnim(resPath, num, gameObject.transform);
                // Adds the bought amount plus the bonus to the saved total; "E_UpdataCions" then
                // lets open views such as the level select refresh their coin and diamond text.
                Saver.SetGolds(Saver.GetGolds() + num);
                SendEvent("E_UpdataCions", null);
                break;
            case 5:
            case 6:
            case 7:
            case 8:
                int buyNum2 = Singleton<Game>.Instance.StaticData.ShopInfo[payKey - 4].buyDiamsNum;
                int freeNum2 = Singleton<Game>.Instance.StaticData.ShopInfo[payKey - 4].freeDiamsNum;
                int num2 = buyNum2 + freeNum2;
                string resPath2 = "Res/UI/diamond";
                Saver.GetResAnim(resPath2, num2, gameObject.transform);
                Saver.SetDiams(Saver.GetDiams() + num2);
                SendEvent("E_UpdataCions", null);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// switchPay starts hidden and is shown only by the "S_RemoveadAds" or "S_PayClose" handlers.
    /// </summary>
    public void Show(string ShopType)
    {
        gameObject.SetActive(true);
        switchPay.SetActive(false);
        Saver.IsShowAdTip();
        Saver.IsCanPay();
        Init(ShopType);
    }
    public void OnClickBack()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        Hide();
    }
    public void Hide()
    {
        RemoveAllItems();
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the child count stays stable and the loop
    /// reaches every item.
    /// </summary>
    private void RemoveAllItems()
    {
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }
    }
    #region 游戏事件
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIShop");
        AttentionEvents.Add("S_BuyDiams");
        AttentionEvents.Add("S_RemoveadAds");
        AttentionEvents.Add("S_PayClose");
        AttentionEvents.Add("S_PayError");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIShop");
        AttentionEvents.Remove("S_BuyDiams");
        AttentionEvents.Remove("S_RemoveadAds");
        AttentionEvents.Remove("S_PayClose");
        AttentionEvents.Remove("S_PayError");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UIShop":
                // The type is stored before toggling, so a closing event also overwrites Type.
                Type = data.ToString();
                if (gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show(Type);
                }
                break;
            case "S_BuyDiams":
                // The event data must be a boxed int holding the product id used in OnClickBuy.
                int payKey = (int)data;
                BuyGoldsDiams(payKey);
                break;
            case "S_RemoveadAds":
                switchPay.SetActive(true);
                txt_AdTiP.text = "付费1元永久去广告";
                break;
            case "S_PayClose":
                switchPay.SetActive(true);
                txt_AdTiP.text = "计费暂时不可用";
                break;
            case "S_PayError":
                // "S_PayError" is received but changes nothing.
                break;
        }
    }

    #endregion
}
