/*
 * Spawns the saved, selected car prefab at this object's position and rotation.
 */
using UnityEngine;

public class StartPoint : MonoBehaviour
{

    public GameObject[] cars;
    // Use this for initialization
    void Start()
    {
        Instantiate(cars[Saver.GetSelect("CarSelect")], transform.position, this.transform.rotation);
    }
}
