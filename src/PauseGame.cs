/*
 * Runs the in-game pause menu. Buttons are wired in Awake. Opening a panel scales its second child
 * from 0.9 to 1 over 0.1 s, and the paused coroutine changes Time.timeScale once that delay is
 * over. GoHome and PlayAgain set timeScale back to 1 before changing scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PauseGame : MonoBehaviour {
	public GameObject pausedPanel;
	public GameObject howToPanel;
	public Button resumeBtn;
	public Button homeBtn;
	public Button playAgainBtn;
	public Button howToPlayBtn;

	void Awake()
	{
		resumeBtn.onClick.AddListener (() => UnPause());
		homeBtn.onClick.AddListener (() => GoHome());
		playAgainBtn.onClick.AddListener (() => PlayAgain());
		howToPlayBtn.onClick.AddListener (() => HowToPlay());
	}

    public void Pause()
    {
        ShowAdmob.Instance.ShowInterstitial();
        SoundManager.Instance.ClickSound(SoundManager.Instance.ui1);

		pausedPanel.SetActive (true);
		// GetChild(1) needs the panel to have at least two children; the second one is the part
		// that scales.
		pausedPanel.transform.GetChild (1).localScale = new Vector3 (0.9f, 0.9f, 0.9f);
		iTween.ScaleTo (pausedPanel.transform.GetChild (1).gameObject, iTween.Hash ("scale", new Vector3(1f, 1f, 1),"time",0.1f,"easetype",iTween.EaseType.easeInOutQuad));

		// The pause itself is applied after the 0.1 s wait, once the opening tween has run.
		StartCoroutine(paused (true, false));
	}

	public void UnPause()
	{
        SoundManager.Instance.ClickSound(SoundManager.Instance.ui1);
		// Time is restored before the closing coroutine starts, because WaitForSeconds uses scaled
		// time and would never finish at timeScale 0.
		Time.timeScale = 1;
		pausedPanel.transform.GetChild (1).localScale = new Vector3 (1f, 1f, 1f);
		iTween.ScaleTo(pausedPanel.transform.GetChild(1).gameObject, iTween.Hash("scale",new Vector3(0.9f, 0.9f, 1),"time",0.1f,"easetype",iTween.EaseType.easeInOutQuad));

		StartCoroutine (paused (false, true));
	}

	public void GoHome()
	{
        SoundManager.Instance.ClickSound(SoundManager.Instance.ui1);
		Time.timeScale = 1;
		Tools.Instance.ChangeScene (1, 0f);
	}

	public void PlayAgain()
	{
        SoundManager.Instance.ClickSound(SoundManager.Instance.ui1);
		Time.timeScale = 1;
		Tools.Instance.ChangeScene (3, 0f);
	}

	public void HowToPlay()
	{
        SoundManager.Instance.ClickSound(SoundManager.Instance.ui1);
		// Time is restarted so the coroutine's wait can finish, and then the game pauses again.
		Time.timeScale = 1;

		howToPanel.SetActive (true);
		howToPanel.transform.GetChild (1).localScale = new Vector3 (0.9f, 0.9f, 0.9f);

		StartCoroutine(paused (true, false));
	
		iTween.ScaleTo (howToPanel.transform.GetChild (1).gameObject, iTween.Hash ("scale", new Vector3(1f, 1f, 1),"time",0.1f,"easetype",iTween.EaseType.easeInOutQuad));
	}

	/// <summary>
	/// pause sets timeScale to 0. Otherwise timeScale is set to 1, and close also hides the paused
	/// panel.
	/// </summary>
	IEnumerator paused(bool pause, bool close)
	{
		yield return new WaitForSeconds (0.1f);
		if (pause) 
		{
			Time.timeScale = 0;
		}
		else 
		{
			Time.timeScale = 1;

			if (close)
			{
				pausedPanel.SetActive(false);
			}
		}
	}
}
