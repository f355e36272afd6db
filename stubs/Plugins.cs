// Plain stand-ins for the game's plugins and services: Unity Ads, the Google Mobile Ads API types,
// Facebook's FB, Everyplay and GoogleAnalyticsV3. None reaches a network; what they would show,
// record or send is written to the log.
using System;

namespace UnityEngine {
	internal static class Plugins {
		internal static void Reset() {
			UnityEngine.Advertisements.Advertisement.Reset();
			Facebook.Unity.FB.IsInitialized = false;
			Everyplay.Reset();
			UnityEngine.EventSystems.EventSystem.current = null;
		}
	}
}

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;

		// The viewer's outcome that Show hands on: Finished unless a test's own call sets another.
		public static ShowResult outcome = ShowResult.Finished;

		public static bool isShowing { get { return false; } }

		public static void Initialize(string gameId, bool testMode) {
			initialized = true;
		}

		public static bool IsReady(string placementId) {
			return initialized;
		}

		public static void Show(string placementId, ShowOptions options) {
			Debug.Log("Advertisement.Show: " + outcome);
			if (options != null && options.resultCallback != null) {
				options.resultCallback(outcome);
			}
		}

		internal static void Reset() {
			initialized = false;
			outcome = ShowResult.Finished;
		}
	}
}

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class CustomNativeEventArgs : EventArgs {
	}

	public class BannerView {
		public event EventHandler<EventArgs> OnAdLoaded;

		// The position is the AdPosition of the plugin files in src/, which this assembly cannot name.
		public BannerView(string adUnitId, AdSize adSize, Enum position) {
		}

		public void LoadAd(AdRequest request) {
			if (OnAdLoaded != null) {
				OnAdLoaded(this, EventArgs.Empty);
			}
		}

		public void Show() {
			UnityEngine.Debug.Log("BannerView shown");
		}

		public void Hide() {
		}
	}

	// LoadAd marks it loaded; Show logs that an ad was shown and uses it up; Destroy releases it.
	public class InterstitialAd {
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;

		public InterstitialAd(string adUnitId) {
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			if (OnAdLoaded != null) {
				OnAdLoaded(this, EventArgs.Empty);
			}
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			if (loaded) {
				loaded = false;
				UnityEngine.Debug.Log("InterstitialAd shown");
			}
		}

		public void Destroy() {
			loaded = false;
			OnAdLoaded = null;
		}
	}
}

namespace Facebook.Unity {
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public static class FB {
		public static bool IsInitialized { get; internal set; }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse) {
			IsInitialized = true;
			if (onInitComplete != null) {
				onInitComplete();
			}
		}

		public static void ActivateApp() {
		}
	}
}

// Screen recorder: keeps whether it records and whether a recording exists.
public static class Everyplay {
	static bool recording, hasRecording;

	public static bool IsSupported() {
		return true;
	}

	public static bool IsRecording() {
		return recording;
	}

	public static void StartRecording() {
		recording = true;
		UnityEngine.Debug.Log("Everyplay: recording");
	}

	public static void StopRecording() {
		recording = false;
		hasRecording = true;
		UnityEngine.Debug.Log("Everyplay: recording stopped");
	}

	public static void PlayLastRecording() {
		UnityEngine.Debug.Log(hasRecording ? "Everyplay: plays the last recording" : "Everyplay: no recording");
	}

	public static void Show() {
		UnityEngine.Debug.Log("Everyplay: shows the recorder");
	}

	internal static void Reset() {
		recording = hasRecording = false;
	}
}

public class GoogleAnalyticsV3 : UnityEngine.MonoBehaviour {
	public void LogScreen(string title) {
		UnityEngine.Debug.Log("GoogleAnalyticsV3 screen: " + title);
	}
}
