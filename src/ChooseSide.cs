/*
 * Lets a player claim a side; the opposite side is then handed to the AI. After 0.5 s it spawns
 * the ready-and-fight text for the current round and hides the side-choice panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChooseSide : MonoBehaviour {
	public Sprite alreadyReadyImg;
	public bool isBlueSide;
	public void chooseSide () {
		Player fe = GamePlay.Instance.getAI ();
		// Acts only while getAI returns null, so a click after a side is chosen does nothing.
		if (fe == null) {
			if (isBlueSide) {
				GamePlay.Instance.redPlayer.setAI (true);
			} else {
				GamePlay.Instance.bluePlayer.setAI (true);
			}
			GetComponent<Animator> ().enabled = false;
			transform.GetChild (0).gameObject.SetActive (false);
			GetComponent<Button> ().image.sprite = alreadyReadyImg;
			StartCoroutine (W825());
		}

	}
	IEnumerator W825(){
		yield return new WaitForSeconds (0.5f);
		transform.GetChild (0).gameObject.SetActive (true);
		ReadyFightText r = Instantiate (GameMamager.Instance.rft) as ReadyFightText;
		r.setRound (GameMamager.Instance.getRound ());
		transform.parent.gameObject.SetActive (false);
	}
}
