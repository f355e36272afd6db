/*
 * Menu actions: cross-fading between two panels, showing a default-placement ad through AdManager,
 * opening the last recording view and opening an external page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class FadingPanels : MonoBehaviour {
	public CanvasGroup panel1, panel2;

	public void FadeMe () {
		SoundManager.Instance.ClickSound (SoundManager.Instance.ui1);
		StartCoroutine (doFade ());
	}
	public void callunityads(){
		SoundManager.Instance.ClickSound (SoundManager.Instance.ui1);
		FindObjectOfType<GoogleAnalyticsV3> ().LogScreen ("call unityads");
		AdManager.Instance.ShowAd (string.Empty);
	}
	public void callreplay(){
		SoundManager.Instance.ClickSound (SoundManager.Instance.ui1);
		Everyplay.Show ();
	}
	public void callmoregame(){
		SoundManager.Instance.ClickSound (SoundManager.Instance.ui1);
		Application.OpenURL ("https://moregames.example/developer");
	}

	IEnumerator doFade()
	{
		panel2.gameObject.SetActive (true);
		// Input to the first panel is cut at once, but the second panel accepts input only after
		// the fade ends.
		panel1.blocksRaycasts = false;

		// CanvasGroup alpha is clamped to 0–1, so at 1.5 per second the fade ends in about 0.67 s.
		while (panel1.alpha > 0)
		{
			panel1.alpha -= Time.deltaTime*1.5f;
			panel2.alpha += Time.deltaTime * 1.5f;
			yield return null;
		}
		panel1.gameObject.SetActive(false);
		panel2.blocksRaycasts = true;
		yield return null;
	}
}
