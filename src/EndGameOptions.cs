/*
 * Fills the end-of-match screen with the winner's title, celebration image and coin reward. It
 * handles the rematch, menu and replay buttons, and fades out before loading the chosen scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class EndGameOptions : MonoBehaviour {
	public static EndGameOptions Instance;
	public Image winnerTextImg,winnerBannerImg;
	public Text rewardText;
	public Sprite redWinTxt, blueWinTxt;
	void Awake(){
		Instance = this;
	}
	public void setData(bool isBlueWin, CarryInfo blueinfo, CarryInfo redinfo, int reward){
		if (isBlueWin) {
			winnerTextImg.sprite = blueWinTxt;
			winnerBannerImg.sprite = GamePlay.Instance.bluePlayer.celebrateSpr;
		} else {
			winnerTextImg.sprite = redWinTxt;
			winnerBannerImg.sprite = GamePlay.Instance.redPlayer.celebrateSpr;
		}
		// The native size is set first and then scaled to 0.65, so the banner keeps the sprite's
		// proportions.
		winnerBannerImg.SetNativeSize ();
		winnerBannerImg.transform.localScale = new Vector2(0.65f,0.65f);
		rewardText.text = "  <color=#FFFFFFFF>you earned:</color><color=#FFD54BFF> " + reward + " coin</color>";
	}
	public void reMatch(){
		SoundManager.Instance.ClickSound ();
		StartCoroutine (changeScene (2));
	}
	public void callreplay(){
		SoundManager.Instance.ClickSound ();
		ReplayPrevious ();
	}
	public void ok(){
		SoundManager.Instance.ClickSound ();
		StartCoroutine (changeScene (1));
	}
	public void ReplayPrevious()
	{
		if (Everyplay.IsSupported ()) {
			Everyplay.PlayLastRecording ();
		}
	}

	/// <summary>
	/// Waits 0.4 s for the click sound, then starts the fade on the "Main Controller" object. The
	/// scene loads only after the fade time it returns.
	/// </summary>
	IEnumerator changeScene(int scene){
		yield return new WaitForSeconds (0.4f);
		float fadeTime = GameObject.Find ("Main Controller").GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds(fadeTime);
		Application.LoadLevel (scene);
	}
}
