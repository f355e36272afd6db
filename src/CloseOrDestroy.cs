/*
 * Closes a popup with a short shrink. After 0.1 s it either destroys this button's parent or hides
 * the assigned parent, then leaves time paused or running as the pause flag says.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CloseOrDestroy : MonoBehaviour {

	public GameObject parent;
	public bool destroy, pause;
	public void click(){
		// Time must run here, or the 0.1 s shrink and the scaled WaitForSeconds would never finish
		// while paused.
		Time.timeScale = 1;
		SoundManager.Instance.ClickSound (SoundManager.Instance.ui1);
		parent.transform.GetChild (1).localScale = new Vector3 (1, 1, 1);
		iTween.ScaleTo (parent.transform.GetChild (1).gameObject, iTween.Hash ("scale", new Vector3(0.9f,0.9f,1), "time", 0.1f,"easetype", iTween.EaseType.easeInOutBack));
		StartCoroutine (closeEffect(pause));
	}
	IEnumerator closeEffect(bool pause){
		yield return new WaitForSeconds (0.1f);
		if (destroy) {
			Destroy (transform.parent.gameObject);
		} else {
			parent.SetActive(false);
		}
		if (pause) {
			Time.timeScale = 0;
		}else {
			Time.timeScale = 1;
		}

	}
}
