/*
 * Provides a singleton helper whose coroutines change scenes and play animations after a delay.
 * ChangeScene waits, blocks raycasts on the selected object's root CanvasGroup, and fades out
 * through the Fading component on "Main Controller". It then loads the scene, or quits when the
 * scene is -1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class Tools : MonoBehaviour {

	public static Tools Instance;

	private Coroutine rewindCor;


	void Awake () {
		Instance = this;
	}

	public void ChangeScene(int scene, float wait1) {
		StartCoroutine(changeScene(scene, wait1));
        Debug.Log("load scene");
    }

	public void PlayAnimation (Animation anim, string animName, float afterSeconds, bool rewind) {
		rewindCor = StartCoroutine (RewindAnimation (anim, animName, afterSeconds, rewind));
	}

	/// <summary>
	/// Only the latest PlayAnimation coroutine can be stopped, because each call overwrites
	/// rewindCor.
	/// </summary>
	public void StopRewindAnim() {
		StopCoroutine (rewindCor);
	}

	IEnumerator changeScene(int scene, float wait1) {
		yield return new WaitForSeconds (wait1);
		if (EventSystem.current.currentSelectedGameObject != null) {
			EventSystem.current.currentSelectedGameObject.transform.root.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
		yield return new WaitForSeconds (0.2f);
		float fadeTime = GameObject.Find ("Main Controller").GetComponent<Fading>().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);
		if (EventSystem.current.currentSelectedGameObject != null) {
			EventSystem.current.currentSelectedGameObject.transform.root.GetComponent<CanvasGroup>().blocksRaycasts = true;
		}
		if (scene != -1) {
			Application.LoadLevel (scene);
		} else {
			Application.Quit ();	
		}
	}

	IEnumerator RewindAnimation (Animation anim, string animName, float afterSeconds, bool rewind)
	{
		yield return new WaitForSeconds (afterSeconds);
		if (anim != null) {
			// A rewind sets speed to -1 and starts at the clip's end. Forward play starts at time
			// 0 with speed 1.
			anim [animName].speed = rewind ? -1 : 1;
			anim [animName].time = (rewind ? 1 : 0) * anim [animName].length;
			anim.Play (animName);
		}
	} 
}
