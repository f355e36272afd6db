/*
 * Shows the two chosen champions before the fight scene, or sends the player back to scene 0 when
 * no GameMamager exists. Sprites are loaded by champion name with a "blue" or "red" suffix, then
 * scene 4 is requested.
 */
using UnityEngine;
using System.Collections;

public class ChampionPrepare : MonoBehaviour {
	public SpriteRenderer blue, red;
	// Use this for initialization
	void Awake () {
		if (GameMamager.Instance == null) {
			Application.LoadLevel (0);
		} else {
			StartCoroutine (prepare ());
		}
	}
	IEnumerator prepare(){
		yield return new WaitForSeconds (0.2f);
		blue.sprite = Resources.Load ("Images/Champions/pick champion/2/" + GameMamager.Instance.blueInfo.championName + "blue", typeof(Sprite)) as Sprite;
		red.sprite = Resources.Load ("Images/Champions/pick champion/2/" + GameMamager.Instance.redInfo.championName + "red", typeof(Sprite)) as Sprite;
		Tools.Instance.ChangeScene (4,3.5f);
	}
}
