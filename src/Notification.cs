/*
 * Each time the object is enabled, its first child pops from half scale to full over 0.2 seconds.
 * The object then turns itself off 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Notification : MonoBehaviour {

    void OnEnable()
    {
        transform.GetChild(0).localScale = new Vector3(0.5f, 0.5f, 1);
        iTween.ScaleTo(transform.GetChild(0).gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.2f, "easetype", iTween.EaseType.easeInOutBack));
        StartCoroutine(done());
    }

    private IEnumerator done()
    {
        yield return new WaitForSeconds(1.5f);
        gameObject.SetActive(false);
    }
}
