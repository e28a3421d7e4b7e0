/*
 * Pickup that, on collision with a Player-tagged body, removes itself and broadcasts E_SpeedUp.
 */
using UnityEngine;

public class SpeedUpTrigger : MonoBehaviour
{

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Destroy(this.gameObject);

            MVC.SendEvent("E_SpeedUp", null);
        }
    }

}
