/*
 * Destroys this object 0.1 seconds after a collision with a car wheel part or anything tagged
 * Player.
 */
using UnityEngine;

public class Roadblock : MonoBehaviour
{
    public void OnCollisionEnter2D(Collision2D other)
    {
        string partName = other.gameObject.name;

        if (partName == "Drive_Wheel" || partName == "Wheel_1")
        {
            Destroy (gameObject, .1f);
        }

        if (other.gameObject.tag == "Player") {
            Destroy (gameObject, .1f);
        }
    }
}
