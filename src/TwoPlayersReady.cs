/*
 * Acts as one player's ready button. The first press after each enable stops its animator, shows
 * the ready sprite, hides its first child and reports once to the parent TwoPlayers. Further
 * presses are ignored until the button is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TwoPlayersReady : MonoBehaviour {

    public Sprite readyImage;

    private bool r;

    private void OnEnable()
    {
        r = false;
        GetComponent<Animator>().enabled = true;
    }

    public void ready()
    {
        if (!r)
        {
            GetComponent<Animator>().enabled = false;
            GetComponent<Button>().image.sprite = readyImage;
            transform.GetChild(0).gameObject.SetActive(false);
            transform.parent.GetComponent<TwoPlayers>().ready();
            r = true;
        }
    }
}
