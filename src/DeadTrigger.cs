/*
 * Raises E_GameWin 0.1 seconds after this object first enters a trigger tagged WinTrigger; isWin
 * stops later contacts from repeating it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeadTrigger : MonoBehaviour {
    private bool isDead, isWin;

    private void OnTriggerEnter2D (Collider2D col) {
        if (col.tag == "WinTrigger" && !isWin) {
            isWin = true;
            StartCoroutine (win ());
        }
    }

    IEnumerator win () {
        yield return new WaitForSeconds (.1f);
        MVC.SendEvent ("E_GameWin");
    }
}
