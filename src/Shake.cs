using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 抖动目标对象
/// </summary>
public class Shake : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(FuelStarts());
    }

    /// <summary>
    /// 启动
    /// </summary>
    /// <returns></returns>
    IEnumerator FuelStarts()
    {
        while (true)
        {
            // A 5-second shake with strength 4 on x and y, then 5 still seconds before the next
            // one, since the loop waits 10.
            this.transform.DOShakePosition(5, new Vector3(4, 4), 10, 90, false, true);
            // Loops until the object is disabled or destroyed, which stops the coroutine.
            yield return new WaitForSeconds(10);
        }
    }
}
