/*
 * Shows the round's winner and loser sprites and announces the winner through GameMamager. After 3
 * seconds it moves the blue and red players onto the winner or loser sprite positions. It then
 * asks GameMamager to check for the next round and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class WinRound : MonoBehaviour {

    public SpriteRenderer Winner, Loser;

    public void LoadSprites(Sprite winner, Sprite loser)
    {
        Winner.sprite = winner;
        Loser.sprite = loser;
    }

    public void winnerAnMung(bool isBlue)
    {
        GameMamager.Instance.thongBaoWin(isBlue);
        StartCoroutine(ketThucAnMung(isBlue));
    }

    private IEnumerator ketThucAnMung(bool isBlue)
    {
        yield return new WaitForSeconds(3f);
        GamePlay.Instance.bluePlayer.transform.position = isBlue ? Winner.transform.position : Loser.transform.position;
        GamePlay.Instance.redPlayer.transform.position = isBlue ? Loser.transform.position : Winner.transform.position;
        Debug.Log("kiem tra diem so");
        Debug.Log(GameMamager.Instance);

        GameMamager.Instance.checkNextRound();
        Destroy(gameObject);
    }
}
