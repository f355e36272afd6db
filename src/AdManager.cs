/*
 * Keeps one ad controller alive across scenes that shows Unity Ads, freezes game time while an ad
 * plays and pays medals through GameMamager when an ad is finished or skipped. A per-day ad count
 * is kept in PlayerPrefs under "adsunity". Awake loads that count, or resets it to 0 when the
 * stored day is not today. ShowAd starts the ad and the WaitForAd coroutine together. The result
 * callback then raises the count, saves it back and lowers the payout once the day's count reaches
 * 5.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System;
using UnityEngine.UI;
public class AdManager : MonoBehaviour {

	static AdManager mInstance = null;
	private float timecallshowinter;
	String gameID ="YOUR_UNITY_ADS_GAME_ID";
	public static AdManager Instance{
		get{
			if(mInstance == null){
				mInstance = FindObjectOfType<AdManager>();
			}
			return mInstance;
		}
	}
	/// <summary>
	/// Number of ads counted for the current day; it mirrors the part after ":" in the saved
	/// string.
	/// </summary>
	private int numbercalladsunity;
	void Awake() {
		Advertisement.Initialize (gameID,false);

		// The stored value is year, month and day (two digits each) joined without separators, then
		// ":" and the number of ads counted for that day.
		if (PlayerPrefs.GetString ("adsunity", string.Empty).Equals (string.Empty)) {
			numbercalladsunity=0;
			string value = DateTime.Now.Year+string.Empty+DateTime.Now.Month.ToString ("00") +string.Empty+ DateTime.Now.Day.ToString ("00") +
				":"+0;
			PlayerPrefs.SetString("adsunity",value);
		} else {
			
			string datetime = DateTime.Now.Year+string.Empty+DateTime.Now.Month.ToString ("00") +string.Empty+ DateTime.Now.Day.ToString ("00");
			string qc=PlayerPrefs.GetString ("adsunity", string.Empty);
			// Only the date half of the saved string is compared, so a count saved on any earlier
			// day is dropped and the day starts again at 0.
			if(datetime.Equals(qc.Split(':')[0])){
				numbercalladsunity=int.Parse(qc.Split(':')[1]);
			}else{
				numbercalladsunity=0;
				string value = datetime +
					":"+0;
				PlayerPrefs.SetString("adsunity",value);
			}
		}
		// A second AdManager that wakes in a later scene removes itself, so the first one stays
		// the only instance across scene loads.
		if (mInstance) {
			Destroy (gameObject);
		} else {
			mInstance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	public void ShowAd(string zone = "") {
		// An empty zone becomes null, so Unity Ads uses its default placement.
		if (String.Equals(zone, string.Empty)) {
			zone = null;
		}

		var options = new ShowOptions { resultCallback = AdCallbackhandler };

		// When no ad is ready, nothing is shown, no coroutine starts and no reward is paid.
		if (Advertisement.IsReady (zone)) {
			Advertisement.Show (zone, options);
			StartCoroutine (WaitForAd ());
		} 
	}
	void AdCallbackhandler(ShowResult result){
		// A count kept from an earlier day starts again at 0.
		if (!PlayerPrefs.GetString ("adsunity", string.Empty).StartsWith (DateTime.Now.Year+string.Empty+DateTime.Now.Month.ToString ("00") +string.Empty+ DateTime.Now.Day.ToString ("00") + ":")) {
			numbercalladsunity = 0;
		}
		// Failed only logs, and the count and medals stay unchanged.
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("Unity Ads Finished");
			numbercalladsunity++;
			string value = DateTime.Now.Year+string.Empty+DateTime.Now.Month.ToString ("00") +string.Empty+ DateTime.Now.Day.ToString ("00") +
				":"+numbercalladsunity;
			PlayerPrefs.SetString("adsunity",value);
			int coin=5;
			// Example: with 4 ads already counted today, this ad raises the count to 5, which
			// meets the limit, so it pays 2 medals instead of 5; skipped ads pay 2, or 1 from the
			// fifth on.
			if (FindObjectOfType<AdManager>().numbercalladsunity >= 5) {
				coin=2;
				GameMamager.Instance.addMedals (coin);
			} else {
				GameMamager.Instance.addMedals (coin);
			}
			// Shows the new medal total on the Text of this object's first child, so that child
			// must carry a Text component.
			gameObject.transform.GetChild (0).GetComponent<Text> ().text = string.Empty+GameMamager.Instance.getMedals ();
			break;
		case ShowResult.Skipped:
			numbercalladsunity++;
			string value1 = DateTime.Now.Year+string.Empty+DateTime.Now.Month.ToString ("00") +string.Empty+ DateTime.Now.Day.ToString ("00") +
				":"+numbercalladsunity;
			PlayerPrefs.SetString("adsunity",value1);
			 coin=2;
			if (FindObjectOfType<AdManager>().numbercalladsunity >= 5) {
				coin=1;
				GameMamager.Instance.addMedals (coin);
			} else {
				GameMamager.Instance.addMedals (coin);
			}
			gameObject.transform.GetChild (0).GetComponent<Text> ().text = string.Empty+GameMamager.Instance.getMedals ();
			break;
		case ShowResult.Failed:
			Debug.Log ("I swear this has never happened to me before");
			break;
		}
	}
		
	/// <summary>
	/// Saves the current time scale and freezes the game while the ad is showing. It waits one
	/// frame before the first check, then restores the saved scale rather than forcing 1.
	/// </summary>
	IEnumerator WaitForAd()
	{
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;

		while (Advertisement.isShowing)
			yield return null;

		Time.timeScale = currentTimeScale;
	}
}
