/*
 * When this object first hits something tagged Ground, plays the car_die sound, sends E_Face with
 * DieFace, and sends E_GameLost 1.6 seconds later; IsDead blocks repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeadCollider : MonoBehaviour {

    bool IsDead;
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground" && !IsDead)
        {
             IsDead = true;
             Singleton<Game>.Instance.Sound.PlayEffect("car_die");
            MVC.SendEvent("E_Face", "DieFace");
            StartCoroutine(Dead());
        }
    }

    IEnumerator Dead()
    {
        yield return new WaitForSeconds(1.6f);
        MVC.SendEvent("E_GameLost");


    }

}
