/*
 * Recycles each ReusbleObject that FindObjectsOfType returns: OnUnspawn lets it clean up, and then
 * it is switched off.
 */
using UnityEngine;

/// <summary>
/// 对象池：回收场景中所有可复用物体
/// </summary>
public class ObjectPool : Singleton<ObjectPool>
{
    public void UnspawnAll()
    {
        foreach (ReusbleObject r in FindObjectsOfType<ReusbleObject>())
        {
            r.OnUnspawn();
            r.gameObject.SetActive(false);
        }
    }
}
