/*
 * Marks a champion as locked or unlocked on Awake. The first child is the lock overlay, and the
 * PlayerPrefs key is championName plus "Unlocked". A stored 1 hides the overlay and sets unlock;
 * any other value, including a missing key, shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChampionInfo : MonoBehaviour {
	

	public GameObject Lock;
    public string championName;
	public string Name;
	public int cost;
	public bool unlock;

	public Sprite iconSpr;
	public Sprite championSpr;
    public int speed;
    public int agility;
    public int strength;
    public int weight;
    public string quote;

    // Use this for initialization
    void Awake () {
		Lock = this.transform.GetChild(0).gameObject;

		int unlocked = PlayerPrefs.GetInt (championName+"Unlocked");
		if (unlocked == 1) {
			Lock.SetActive(false);
			unlock = true;
		} else {
			Lock.SetActive(true);
			unlock = false;
		}
	}
}
