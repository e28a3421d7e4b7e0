/*
 * Two plain argument holders carrying sprites and preformatted strings, with no logic.
 */
using UnityEngine;

public class GetAnimationArgs {
    public Sprite img_coins;
    public Sprite img_car;
    public string num;
    public string num2;
}

public class GetResAnimArgs
{
    public Sprite img_resIcon;
    public string resCount;
    public string tipsInfo;
}
