/*
 * Plays one falling attack. After a 0.5 s pause the object drops at 40 units per second while a
 * light column fills in step with it. On landing it fires sound, flash, camera shake and player
 * repositioning, and 0.6 s later it either respawns the players or spawns the round-winner display
 * before destroying itself. When GameMamager reports the last hit, the camera first zooms onto the
 * attack's start point.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AttackClip : MonoBehaviour {
	public WinRound w;
	public Sprite winnerSpr, loserSpr;

	public SpriteRenderer attacker,hit;
	public GameObject flashLight,flashbang;
	float startPosY;
	bool nen;
	// Use this for initialization
	void Start () {
		startPosY = transform.position.y;
		// The spawned column is scaled in height by (y + 1.3) / 3.5 to reach from -0.3 up to the
		// start height; flashLight is then repointed from the prefab to the column's fill Image.
		GameObject g=Instantiate (flashLight, new Vector3(transform.position.x,-0.3f,0), Quaternion.identity) as GameObject;
		flashLight = g.transform.GetChild (0).GetChild (0).gameObject;
		g.transform.localScale = new Vector3 (1, (transform.position.y + 0.3f + 1) / 3.5f, 1);
		if (GameMamager.Instance.getLastHit ()) {
			CameraController.Instance.forcus (transform.position);
		}
		StartCoroutine (Nen ());

	}
	/// <summary>
	/// Must be called before the landing, because Damaged passes the winner and loser sprites on to
	/// WinRound.
	/// </summary>
	public void loadSprite(Sprite attackerSpr, Sprite hitSpr,Sprite winnerspr,Sprite loserspr){
		attacker.sprite = attackerSpr;
		hit.sprite = hitSpr;
		winnerSpr = winnerspr;
		loserSpr = loserspr;
	}

	// Update is called once per frame
	void Update () {
		if (nen) {
			if (flashLight.GetComponent<Image> ().fillAmount < 1f) {
				// The fill rate is 40 / (startPosY - 1.29), so the fill reaches 1 on the same
				// frame the fall ends. Example: starting at 9.29, the 8-unit drop takes 0.2 s, so
				// the fill rises 5 per second.
				flashLight.GetComponent<Image> ().fillAmount = Mathf.MoveTowards (flashLight.GetComponent<Image> ().fillAmount, 1f, ((1f/((startPosY-1.29f)/40f))) * Time.deltaTime);
			}
			transform.Translate ((Vector2.down * 40)*Time.deltaTime);
			if (transform.position.y < 1.29f) {
				transform.position = new Vector2 (transform.position.x,1.29f);
				nen = false;
				SoundManager.Instance.Hit ();
				StartCoroutine (KeuDau ());
				flashbang.SetActive (true);
				// The column's root is the instantiated prefab itself, so this removes the whole
				// column.
				Destroy (flashLight.transform.root.gameObject,0.2f);
				Destroy (flashbang.gameObject, 0.2f);
				transform.position = new Vector2(transform.position.x,0);
				// Both players are placed at the impact point before Damaged decides how the round
				// goes on.
				GamePlay.Instance.bluePlayer.transform.position = transform.position;
				GamePlay.Instance.redPlayer.transform.position = transform.position;
				iTween.MoveTo(attacker.gameObject,iTween.Hash("position",attacker.transform.position+new Vector3(0,-0.3f,0), "time", 0.1f,"easetype", iTween.EaseType.easeInCirc));
				CameraController.Instance.shakeCamera ();
				StartCoroutine (Damaged ());
			}
		}
	}
	/// <summary>
	/// Fall and fill begin only after this delay; the fill is reset to empty at that moment.
	/// </summary>
	IEnumerator Nen(){
		yield return new WaitForSeconds (0.5f);
		nen = true;
		flashLight.GetComponent<Image> ().fillAmount = 0f;
	}
	IEnumerator Damaged(){
		yield return new WaitForSeconds (0.6f);
		if (!GameMamager.Instance.getLastHit ()) {
			GamePlay.Instance.rebornPlayer ();
		} else {
			WinRound r =  Instantiate (w,new Vector3(transform.position.x,0.5f,0),Quaternion.identity) as WinRound;
			r.LoadSprites (winnerSpr, loserSpr);
			r.winnerAnMung (GameMamager.Instance.isBlueWin ());
		}
		Destroy (gameObject);
	}
	IEnumerator KeuDau(){
		yield return new WaitForSeconds (0.2f);
		SoundManager.Instance.takeHit ();
	}
}
