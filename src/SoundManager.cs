/*
 * A scene-wide sound hub that splits nine AudioSource components into channels for background, UI,
 * each player, items, audience and effects. Each channel holds one clip, so playing a new clip on
 * a channel cuts off the one before. Volumes come from the "Music" and "Sound" PlayerPrefs in
 * Start, and Refresh reapplies them after the settings change.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

	public AudioClip bg1, bg2, bg3, bg4;

	public AudioClip ui1, ui2;
	public AudioClip checkbox, unlock;
	public AudioClip ready, round1, round2, round3, fight;
	public AudioClip[] audiencesHigh;
	public AudioClip[] audienceScream;
	public AudioClip play, blueWin, redWin, youWin, youLose, gridJump, finishGame;
	public AudioClip[] jumps, grabs, hits, takeHits, grids, hitGrounds;
	public static SoundManager Instance;
	AudioSource[] audioSources;
	AudioSource backgroundAS,
		uiAS,
		player1AS,
		player2AS,
		itemsAS,
		audienceAS, audienceAS2,
		effectAS, effectAS2;
	/// <summary>
	/// Needs at least nine AudioSource components on this object, and their order sets which one is
	/// which channel.
	/// </summary>
	void Awake ()
	{
		Instance = this;

		audioSources = GetComponents<AudioSource> ();
		backgroundAS = audioSources [0];
		uiAS = audioSources [1];
		player1AS = audioSources [2];
		player2AS = audioSources [3];
		itemsAS = audioSources [4];
		audienceAS = audioSources [5];
		audienceAS2 = audioSources [6];
		effectAS = audioSources [7];
		effectAS2 = audioSources [8];

		backgroundAS.loop = true;
		audienceAS.loop = true;
	}

	void Start ()
	{
		// Music plays at 0.75; the other channels are either fully on or muted.
		if (PlayerPrefs.GetInt ("Music", 1) == 1)
		{
			backgroundAS.volume = 0.75f;
		}
		else
		{
			backgroundAS.volume = 0f;
		}

		if (PlayerPrefs.GetInt ("Sound", 1) == 1)
		{
			uiAS.volume = 1f;
			player1AS.volume = 1f;
			player2AS.volume = 1f;
			itemsAS.volume = 1f;
			audienceAS.volume = 1f; 
			audienceAS2.volume = 1f;
			effectAS.volume = 1f;
			effectAS2.volume = 1f;
		}
		else
		{
			uiAS.volume = 0f;
			player1AS.volume = 0f;
			player2AS.volume = 0f;
			itemsAS.volume = 0f;
			audienceAS.volume = 0f; 
			audienceAS2.volume = 0f;
			effectAS.volume = 0f;
			effectAS2.volume = 0f;
		}
	}

	public void Refresh ()
	{
		Start ();
	}

	public void HitWall (bool isBlue)
	{
		if (isBlue)
		{
			player1AS.clip = grids [Random.Range (0, grids.Length)];
			player1AS.Play ();
		}
		else
		{
			player2AS.clip = grids [Random.Range (0, grids.Length)];
			player2AS.Play ();

		}
	}

	public void Hit ()
	{
		effectAS.clip = hits [Random.Range (0, hits.Length)];
		effectAS.Play();
	}

	public void takeHit ()
	{
		effectAS2.clip = takeHits [Random.Range (0, takeHits.Length)];
		effectAS2.Play();
	}

	/// <summary>
	/// The loaded scene index picks the background clip; only scene 4 also starts the audience
	/// loop.
	/// </summary>
	void OnLevelWasLoaded ()
	{
		if (Application.loadedLevel == 3)
		{
			backgroundAS.loop = false;
			ChangeBGSound (bg3);
		}
		else if (Application.loadedLevel == 4)
		{
			backgroundAS.loop = true;
			ChangeBGSound (bg4);
			PlayAudienceSound ();
		}
		else if (Application.loadedLevel == 1)
		{
			ChangeBGSound (bg1);
		}
	}

	public void Player1Jump ()
	{
		player1AS.clip = jumps [Random.Range (0, jumps.Length)];
		player1AS.Play ();

		effectAS.clip = gridJump;
		effectAS.Play ();
	}

	public void Player2Jump ()
	{
		player2AS.clip = jumps [Random.Range (0, jumps.Length)];
		player2AS.Play ();

		effectAS2.clip = gridJump;
		effectAS2.Play ();
	}

	public void Player1Sound (AudioClip clip)
	{
		player1AS.clip = clip;
		player1AS.Play ();
	}

	public void Player2Sound (AudioClip clip)
	{
		player2AS.clip = clip;
		player2AS.Play ();
	}

	public void ItemsSound (AudioClip clip)
	{
		itemsAS.clip = clip;
		itemsAS.Play ();
	}

	public void ClickSound (AudioClip clip)
	{
		uiAS.clip = clip;
		uiAS.Play ();
	}

	public void ClickSound ()
	{
		uiAS.clip = ui1;
		uiAS.Play ();
	}

	public void ChangeBGSound (AudioClip sound)
	{
		backgroundAS.clip = sound;
		backgroundAS.Play ();

	}

	public void PlayAudienceSound ()
	{
		audienceAS.clip = audiencesHigh [Random.Range (0, audiencesHigh.Length)];
		audienceAS.Play ();
	}

	public void PlayAudience2Sound ()
	{
		// The integer Random.Range excludes its upper bound, so the last clip is never picked here
		// and is kept for PlayFinalAudienceSound. Example: with 4 clips, indices 0 to 2.
		audienceAS2.clip = audienceScream [Random.Range (0, audienceScream.Length-1)];
		audienceAS2.Play ();
	}

	public void PlayFinalAudienceSound()
	{
		audienceAS2.clip = audienceScream [(audienceScream.Length-1)];
		audienceAS2.Play ();
	}

	public void PlayGroundSound (bool isBlue)
	{
		if (isBlue)
		{
			player1AS.clip = hitGrounds [Random.Range (0, hitGrounds.Length)];
			player1AS.Play ();
		}
		else
		{
			player2AS.clip = hitGrounds [Random.Range (0, hitGrounds.Length)];
			player2AS.Play ();
		}
	}

	public void PlayEffectSound (AudioClip clip)
	{
		// Stops the current effect first so the new clip always starts from its beginning.
		effectAS.Stop ();
		effectAS.clip = clip;
		effectAS.Play ();
	}

	public void PlayFinishGame(){
		backgroundAS.clip = finishGame;
		backgroundAS.Play ();
	}
}
