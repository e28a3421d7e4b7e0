/*
 * Pages a horizontal ScrollRect between pageCount evenly spaced stops and, in car mode, shows the
 * buy button, stars, text and stat bars of the car on the current page. Start restores the saved
 * page and builds the stops. After that, the buttons, GoToIndex and drag release change only index
 * and targetPosX. Update eases toward targetPosX unless a drag is under way, and UpdateUI
 * refreshes the edge buttons and car display.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ButtonScrollRect : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public int pageCount = 5;
    public float speed = 10;

    /// <summary>
    /// Holds one normalized stop per page, built in Start, so page moves work only after Start has
    /// run.
    /// </summary>
    private float[] pagePositions;
    private float targetPosX;
    private bool IsDrag = false;
    private int index;

    /// <summary>
    /// How far, in normalized units, a release must land past the current stop to count as a page
    /// turn.
    /// </summary>
    private float deviation = 0.01f;
    public ScrollType scrollType;


    private float pos;

    private ScrollRect scrollRect;

    public GameObject btn_Check;
    public GameObject btn_Next;
    public GameObject btn_Up;
    public Image[] stars;
    public Image[] CarInfoBar;
    public Text carInfo;

    public GameObject bnt_buyCar;
    public Text txt_buyCarPrice;

    void Start()
    {
        // The saved progress must lie in 0..pageCount-1, or the pagePositions[index] reads below throw.
        if (scrollType == ScrollType.Map)
            index = Saver.GetMapProgress();

        if (scrollType == ScrollType.Car)
        {
            index = Saver.GetSelect("CarSelect");
            Saver.SetCurrentShowCar(index);
            CarInfo();
        }

        pagePositions = new float[pageCount];
        // Spacing between stops; for pageCount 5 it is 0.25, giving stops 0, 0.25, 0.5, 0.75 and
        // 1.
        pos = 1.0f / (pageCount - 1);

        for (int i = 0; i < pagePositions.Length; i++)
        {
            if (i == 0)
                pagePositions[i] = 0;
            else if (i == pagePositions.Length-1)
                pagePositions[i] = 1;
            else
                pagePositions[i] = pos + pagePositions[i - 1];

         }

        scrollRect = GetComponent<ScrollRect>();

        scrollRect.horizontalNormalizedPosition = pagePositions[index];
        targetPosX = pagePositions[index];

        btn_Next.SetActive(true);
        btn_Up.SetActive(true);

        if (index==0)
        {
            btn_Up.SetActive(false);
        }
        if (index == pageCount - 1)
        {
            btn_Next.SetActive(false);
        }
    }

    void Update()
    {
        if (IsDrag)
            return;

        // Closes a deltaTime*speed share of the remaining gap each frame, so the scroll slows near
        // the stop; speed 10 at 60 frames per second closes about a sixth.
        scrollRect.horizontalNormalizedPosition = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, targetPosX, Time.deltaTime * speed);
    }


    public void BtnNext()
    {
        if (index < pageCount - 1)
        {
            index++;
            targetPosX = pagePositions[index];

            UpdateUI();
        }
    }

    public void BtnUp()
    {
        if (index > 0)
        {
            index--;
            targetPosX = pagePositions[index];

            UpdateUI();
        }
    }

    /// <summary>
    /// id must lie in 0..pageCount-1, since it indexes pagePositions directly.
    /// </summary>
    public void GoToIndex(int id)
    {
        index = id;
        targetPosX = pagePositions[index];
        UpdateUI();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        IsDrag = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {


        IsDrag = false;

        float posX = scrollRect.horizontalNormalizedPosition;


        // A release moves at most one page, whatever the drag length: from index 2 (0.5) with
        // deviation 0.01, releasing at 0.53 goes to index 3 and eases to 0.75, while 0.505 eases
        // back to 0.5.
        if (posX > pagePositions[index] + deviation)
        {
            if (index < pagePositions.Length - 1)
                index++;
        
        }
        else if (posX < pagePositions[index] - deviation && index!=0)
        {
            index--;
        }

        UpdateUI();
        targetPosX = pagePositions[index];


    }

    public void UpdateUI()
    {

        if (scrollType == ScrollType.Car)
        {
            Saver.SetCurrentShowCar(index);

            // Car data is read at index + 1. The buy button shows for any unlock value other than
            // 3, and a negative price picks the other sprite and shows its absolute value.
            if (Saver.GetCarUnlock(index) != 3)
            {
                bnt_buyCar.SetActive(true);
                int i = Singleton<Game>.Instance.StaticData.CarInfo[index + 1].carPrice;
                if (i < 0)
                {

                    bnt_buyCar.GetComponent<Image>().overrideSprite = Resources.Load("Res/UI/car_buy", typeof(Sprite)) as Sprite;
                    txt_buyCarPrice.text = Mathf.Abs(Singleton<Game>.Instance.StaticData.CarInfo[index+1].carPrice).ToString();
                }
                else
                {
                    bnt_buyCar.GetComponent<Image>().overrideSprite = Resources.Load("Res/ShopUI/bt_buy1", typeof(Sprite)) as Sprite;
                    txt_buyCarPrice.text = Singleton<Game>.Instance.StaticData.CarInfo[index+1].carPrice.ToString();
                }

            }
            else
            {
                bnt_buyCar.SetActive(false);
            }

            CarInfo();

        }


        btn_Next.SetActive(true);
        btn_Up.SetActive(true);

        if (index == 0)
        {
            btn_Up.SetActive(false);
        }

        if (index == pageCount - 1)
        {
            btn_Next.SetActive(false);
        }
    }

    void CarInfo()
    {

        for (int i = 0; i < stars.Length; i++)
        {
            // A star is white while its position is below the car's carStar: with 3, stars 0 to 2
            // are white and the rest grey.
            int carStar = Singleton<Game>.Instance.StaticData.CarInfo[index + 1].carStar;

            if (carStar > i)
            {
                stars[i].color = Color.white;
            }
            else
            {
                stars[i].color = Color.grey;
            }

        }

        carInfo.text = Singleton<Game>.Instance.StaticData.CarInfo[index + 1].name + "\n";
        carInfo.text += Singleton<Game>.Instance.StaticData.CarInfo[index + 1].carInfo;

        float speed = Singleton<Game>.Instance.StaticData.CarInfo[index + 1].maxSpeed;
        float acc = Singleton<Game>.Instance.StaticData.CarInfo[index + 1].speedUp;
        float friction = Singleton<Game>.Instance.StaticData.CarInfo[index + 1].wheelFriction;
        float fuel = Singleton<Game>.Instance.StaticData.CarInfo[index + 1].fuelTime;

        // Fixed divisors scale each stat to a fill fraction: a maxSpeed of 25 fills the first bar
        // halfway.
        CarInfoBar[0].fillAmount = speed / 50;
        CarInfoBar[1].fillAmount = acc / 10;
        CarInfoBar[2].fillAmount = friction / 5;
        CarInfoBar[3].fillAmount = fuel / 50;

    }

}
