/*
 * Counts ready presses from the two players' buttons. On the second press it resets the count,
 * waits half a second, re-enables each child's first child, spawns the ready/fight text for the
 * current round and hides itself.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TwoPlayers : MonoBehaviour {

    private int readyNum;

    public void ready()
    {
        readyNum++;

        if (readyNum == 2)
        {
            Debug.Log("Hien chu vao game");
            readyNum = 0;
            StartCoroutine(W825());
        }
    }

    IEnumerator W825()
    {
        yield return new WaitForSeconds(0.5f);
        foreach (Transform tf in transform)
        {
            tf.GetChild(0).gameObject.SetActive(true);
        }
        var obj = (ReadyFightText)Instantiate(GameMamager.Instance.rft);
        obj.setRound(GameMamager.Instance.getRound());
        gameObject.transform.gameObject.SetActive(false);
    }
}
