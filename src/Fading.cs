using UnityEngine;

/// <summary>
/// Fades a black full-screen overlay: in (to clear) when its scene starts, and toward black (1) or
/// clear (-1) on BeginFade, at fadeSpeed per second of scaled time.
/// </summary>
public class Fading : MonoBehaviour {

	public CanvasGroup overlay;
	public float fadeSpeed = 0.8f;
	private int fadeDir = -1;

	void Awake () {
		overlay.alpha = 1;
	}

	void Update () {
		overlay.alpha += fadeDir * fadeSpeed * Time.deltaTime;
	}

	/// <summary>
	/// Returns the seconds that a whole fade takes.
	/// </summary>
	public float BeginFade (int direction) {
		fadeDir = direction;
		return 1f / fadeSpeed;
	}
}
