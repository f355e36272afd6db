/*
 * Menu buttons that pick the next scene. The overload with a flag also stores single or two-player
 * mode and logs an analytics screen before changing scene.
 */
using UnityEngine;

public class ChooseMatch : MonoBehaviour {

	public int scene;

	public void choose(bool singlePlayer){
		// The ui1 click plays when the current scene index is above the target, and ui2 plays
		// otherwise.
		if (Application.loadedLevel > scene) {
			SoundManager.Instance.ClickSound (SoundManager.Instance.ui1);
		} else {
			SoundManager.Instance.ClickSound (SoundManager.Instance.ui2);
		}
		GameMamager.Instance.singlePlayer = singlePlayer;
		if (singlePlayer) {//play with computer
			FindObjectOfType<GoogleAnalyticsV3> ().LogScreen ("play with boss");
		} else {//play with friend
			FindObjectOfType<GoogleAnalyticsV3> ().LogScreen ("play 2 player");
		}
		Tools.Instance.ChangeScene (scene, 0);
	}
	public void choose(){
		if (scene == 3) {
			SoundManager.Instance.PlayEffectSound (SoundManager.Instance.play);
		}
		SoundManager.Instance.ClickSound (SoundManager.Instance.ui2);
		Tools.Instance.ChangeScene (scene, 0);
	}
}
