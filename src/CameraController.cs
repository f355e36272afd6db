/*
 * Drives the main camera and a child camera that copies its size. forcus slows time to 0.15, moves
 * the rig to a point and zooms in to size 1.5. Once there, watch sends the rig back to its home
 * position and Update zooms out to size 5 while restoring normal time. shakeCamera jitters the
 * camera's local position with a falloff over the last quarter of duration.
 */
using UnityEngine;
using System.Collections;

public class CameraController : MonoBehaviour {
	public static CameraController Instance;
	bool zoom;
	bool zoomIn, zoomOut;
	Vector3 targetPos;
	Camera cam2;
	// Use this for initialization
	void Awake(){
		Instance = this;
		// The second camera must be the first child of the main camera.
		cam2 = Camera.main.transform.GetChild (0).GetComponent<Camera> ();
	}
	public void forcus(Vector2 pos){
		targetPos = pos;
		zoom = true;
		zoomIn = true;
		Time.timeScale = 0.15f;
		iTween.MoveTo (Camera.main.transform.parent.gameObject, iTween.Hash ("position",targetPos, "time", 0.035f,"easetype", iTween.EaseType.linear));
	}
	public float duration = 1f;
	public float magnitude = 1f;
	public void shakeCamera(){
		StartCoroutine (Shake ());
	}
	void Update(){
		if (zoom) {
			if (zoomIn) {
				// At the slowed time scale this shrinks by about 14 units per real second, so
				// going from 5 to 1.5 takes roughly a quarter second. MoveTowards lands exactly on
				// 1.5, so the equality check is reached.
				Camera.main.orthographicSize = Mathf.MoveTowards (Camera.main.orthographicSize, 1.5f, 93f * Time.deltaTime);
				cam2.orthographicSize = Mathf.MoveTowards (Camera.main.orthographicSize, 1.5f, 93f * Time.deltaTime);
				if (Camera.main.orthographicSize == 1.5f) {
					zoomIn = false;
					StartCoroutine (watch ());
				}
			} else if (zoomOut) {
				Time.timeScale = 1f;
				Camera.main.orthographicSize = Mathf.MoveTowards (Camera.main.orthographicSize, 5f, 14f * Time.deltaTime);
				cam2.orthographicSize = Mathf.MoveTowards (Camera.main.orthographicSize, 5f, 14f * Time.deltaTime);
				// Zooming ends only when the size is back to 5 and the camera has also returned to
				// x 0.
				if (Camera.main.orthographicSize == 5) {
					if (Camera.main.transform.position.x == 0f) {
						zoomOut = false;
						zoom = false;
					}
				}
			}
		}
	}
	IEnumerator watch(){
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo (Camera.main.transform.parent.gameObject, iTween.Hash ("position",new Vector3(0f, 4.15f, 0), "time", 0.25f,"easetype", iTween.EaseType.linear));
		zoomOut = true;
	}
	IEnumerator Shake(){
		float elapsed = 0.0f;

		Vector3 originalCamPos = Camera.main.transform.localPosition;

		while (elapsed < duration) {

			elapsed += Time.deltaTime;          

			float percentComplete = elapsed / duration;         
			// The damper stays 1 for the first 75% of the shake, then falls linearly to 0.
			// Example: at 87.5% done, 4 × 0.875 - 3 = 0.5, so the offset is halved.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

			// map value to [-1, 1]
			float x = Random.value * 2.0f - 1.0f;
			float y = Random.value * 2.0f - 1.0f;
			x *= magnitude * damper;
			y *= magnitude * damper;

			// The offset replaces the local x and y rather than adding to them; the saved position
			// is restored after the loop.
			Camera.main.transform.localPosition = new Vector3(x, y, originalCamPos.z);

			yield return null;
		}

		Camera.main.transform.localPosition = originalCamPos;
	}
}
