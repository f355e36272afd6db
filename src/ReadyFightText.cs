/*
 * Plays the pre-round countdown. "Ready" appears only in round 1, then the round banner and then
 * "Fight", each with its sound and about 0.95 s apart. After that the fight starts, the AI fighter
 * is reset in place and the object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class ReadyFightText : MonoBehaviour
{
	public GameObject ready, fight, r1, r2, r3;
	GameObject round;

	public void setRound (int r)
	{
		// Any r outside 1 to 3 leaves round unassigned.
		if (r == 1)
			round = r1;
		else if (r == 2)
			round = r2;
		else if (r == 3)
			round = r3;
		StartCoroutine (w84s (r));
	}

	IEnumerator w84s (int r)
	{
		GamePlay.Instance.howToPlay.SetActive (false);
		if (r == 1)
		{
			ready.SetActive (true);
			SoundManager.Instance.PlayEffectSound(SoundManager.Instance.ready);
			yield return new WaitForSeconds (0.95f);
		}
		round.SetActive (true);
		if(r == 1)
		{
			SoundManager.Instance.PlayEffectSound(SoundManager.Instance.round1);
		}
		else if(r == 2)
		{
			SoundManager.Instance.PlayEffectSound(SoundManager.Instance.round2);
		}
		else if(r == 3)
		{
			SoundManager.Instance.PlayEffectSound(SoundManager.Instance.round3);
		}
		yield return new WaitForSeconds (0.95f);
		fight.SetActive (true);
		SoundManager.Instance.PlayEffectSound(SoundManager.Instance.fight);
		yield return new WaitForSeconds (0.95f);
		GamePlay.Instance.setStartFight (true);
		Player AI = GamePlay.Instance.getAI();
		if(AI != null)
		{
			// reset(false) reapplies the facing and restarts climbing without moving the AI
			// fighter.
			AI.reset(false);
		}
		Destroy (gameObject);
	}
	
	
}
