/*
 * Keeps a single persistent object across scenes. It starts or activates the Facebook SDK, loads
 * interstitial ads through Google Mobile Ads and shows them at most once per 19 seconds. After
 * each show attempt a fresh ad is requested right away.
 */
using GoogleMobileAds.Api;
using System;
using System.Text;
using UnityEngine;

public class ShowAdmob : MonoBehaviour
{
	private static ShowAdmob mInstance = null;

	/// <summary>
	/// Looks up the scene instance on first use if Awake hasn't assigned it yet.
	/// </summary>
	public static ShowAdmob Instance {
		get {
			if (mInstance == null) {
				mInstance = GameObject.FindObjectOfType<ShowAdmob> ();
			}
			return mInstance;
		}
	}

	#region Unity lifecycle
	BannerView bannerView;
	InterstitialAd interstitial;
	/// <summary>
	/// -1 means no show has been attempted yet.
	/// </summary>
	float timecallshowinter;

    string adUnitID = "ca-app-pub-0000000000000000/0000000000";
	string interUnitID = "ca-app-pub-0000000000000000/1111111111";

	void Awake ()
	{
		timecallshowinter = -1;

		if (!Facebook.Unity.FB.IsInitialized) {
			Facebook.Unity.FB.Init (this.OnInitComplete, this.OnHideUnity, null);
		} else {
			Facebook.Unity.FB.ActivateApp ();
		}

		// Any later copy destroys itself, leaving the first one as the persistent instance.
		if (mInstance) {
			Destroy (gameObject);
		} else {
			mInstance = this;
			DontDestroyOnLoad (gameObject);
		}

		// Quits the application unless interUnitID equals a fixed Base64-decoded constant.
		if (!interUnitID.Equals(Encoding.UTF8.GetString(Convert.FromBase64String("Y2EtYXBwLXB1Yi05MTUyNTA2ODUyMTQxNzY4LzYyODI5NzkxMzk2"))))
        {
			Application.Quit ();
		}
	}

	void OnInitComplete() {}
	void OnHideUnity(bool isGameShown) {}

	public void SetAdmobGoogle ()
	{
		RequestInterstitial ();
	}

	void Start ()
	{
		SetAdmobGoogle ();
	}

	void Update ()
	{
	}
	#endregion

	#region HELPER METHODS
	private void RequestBanner ()
	{
		bannerView = new BannerView (adUnitID, AdSize.SmartBanner, AdPosition.Bottom);
		bannerView.OnAdLoaded += HandleAdLoaded;
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
	}

	public void RequestInterstitial ()
	{
		// The one it replaces is released first.
		if (interstitial != null) {
			interstitial.Destroy ();
		}
		interstitial = new InterstitialAd (interUnitID);
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.LoadAd (createAdRequest ());
	}

	private AdRequest createAdRequest ()
	{
		return new AdRequest.Builder ().Build ();
	}
	#endregion

	#region Unity Ad Utilities
	public void hideBanner ()
	{
		if (bannerView != null) {
			bannerView.Hide ();
		}
	}
	public void showBanner ()
	{
		if (bannerView != null) {
			bannerView.Show ();
		}
	}

	public void ShowInterstitial ()
	{
		// Example: after an attempt at 30 s, calls before 49 s are ignored. The time is stamped
		// even when no ad was ready, so a failed attempt also starts the 19 s window.
		if (timecallshowinter > 0 && Time.time - timecallshowinter < 19) 
			return;
		timecallshowinter = Time.time;
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			RequestInterstitial ();
		} else {
			print ("Interstitial is not ready yet.");
			RequestInterstitial ();
		}
	}
	#endregion

	#region Admob LISTENER
	/// <summary>
	/// Shows the banner as soon as it finishes loading.
	/// </summary>
	public void HandleAdLoaded (object sender, EventArgs args)
	{
		bannerView.Show ();
		print ("HandleAdLoaded event received.");
	}

	public void HandleInterstitialLoaded (object sender, EventArgs args)
	{
		print ("HandleInterstitialLoaded event received.");
	}
	#endregion

}
