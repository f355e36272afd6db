/*
 * Handles a tap on a champion button and plays a click sound first. An unlocked champion becomes
 * the blue or red side's pick in GameMamager, and P2OrBot then moves that side's pick marker and
 * shows the stats. A locked champion opens the unlock panel with its data instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ChooseChampionBtn : MonoBehaviour {

	public bool isBlue;

	private ChampionInfo info;

	void Awake()
	{
		info = GetComponent<ChampionInfo> ();
		GetComponent<Button> ().onClick.AddListener (new UnityAction(choose));
	}

	public void choose()
    {
        SoundManager.Instance.ClickSound(SoundManager.Instance.ui1);
        if (info.unlock)
        {
            if (isBlue)
            {
                // A new CarryInfo is built only when there is no pick yet or the name differs, so
                // tapping the current pick keeps the stored object.
                if (GameMamager.Instance.blueInfo == null || (GameMamager.Instance.blueInfo != null && GameMamager.Instance.blueInfo.championName != info.championName))
                {
                    GameMamager.Instance.blueInfo = new CarryInfo(true, info.championName, info.speed, info.agility, info.strength, info.weight, info.quote);
                }
                // In single player, each blue pick also makes the bot pick red.
                if (GameMamager.Instance.singlePlayer == true)
                {
                    P2OrBot.Instance.AutoPick();
                }
            }
            else
            {
                if (GameMamager.Instance.redInfo == null || (GameMamager.Instance.redInfo != null && GameMamager.Instance.redInfo.championName != info.championName))
                {
                    GameMamager.Instance.redInfo = new CarryInfo(false, info.championName, info.speed, info.agility, info.strength, info.weight, info.quote);
                }
            }
            P2OrBot.Instance.AimPick(isBlue, transform.position);
            P2OrBot.Instance.ShowChampionData(isBlue, info);
            Debug.Log("pick " + info.championName + ", hien hieu ung pick champion");
        }
        else
        {
            Debug.Log("Champion chua unlock, hien thi UI unlock");
            P2OrBot.Instance.unlockPanel.gameObject.SetActive(true);
            P2OrBot.Instance.unlockPanel.setData(info);
        }


    }
}
