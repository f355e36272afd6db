/*
 * Shows the blue or red win banner and plays a sound. In single player, a blue win plays the win
 * sound and a red win plays the lose sound; otherwise each side has its own win sound. The object
 * destroys itself 2 seconds after show.
 */
using UnityEngine;

public class WinnerNotificate : MonoBehaviour {

	public GameObject blueNotification;
	public GameObject redNotification;
	
	public void show(bool isbluewin){
		if(isbluewin){
			blueNotification.SetActive(true);
            if (GameMamager.Instance.singlePlayer)
            {
                SoundManager.Instance.PlayEffectSound(SoundManager.Instance.youWin);
            }
            else
            {
                SoundManager.Instance.PlayEffectSound(SoundManager.Instance.blueWin);
            }
        }
        else{
			redNotification.SetActive(true);
            if (GameMamager.Instance.singlePlayer)
            {
                SoundManager.Instance.PlayEffectSound(SoundManager.Instance.youLose);
            }
            else
            {
                SoundManager.Instance.PlayEffectSound(SoundManager.Instance.redWin);
            }
        }
		Destroy(gameObject, 2.0f);
	}

}
