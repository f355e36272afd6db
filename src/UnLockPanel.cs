/*
 * Shows a popup for buying a locked champion with medals. ChooseChampionBtn opens it and calls
 * setData, which fills in stats, icon, cost and name and turns the button off when the cost
 * exceeds the balance. unlock spends the medals and clears the lock on the matching champion in
 * both the blue and red lists. It then saves the unlock under the same PlayerPrefs key that
 * ChampionInfo reads and shows the new balance and a notification.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UnLockPanel : MonoBehaviour {

    public Image icon, speedImg, agilityImg, strengthImg, weightImg;
    public Text costTxt, nameTxt, unlocktext;
    public Button unlockBtn;
    private int amout;
    private ChampionInfo info;

    void Awake()
    {
        unlockBtn.onClick.AddListener(new UnityAction(unlock));
    }

    void OnEnable()
    {
        // Pops the second child from 0.9 to full scale each time the panel opens.
        transform.GetChild(1).localScale = new Vector3(0.9f, 0.9f, 0.9f);
        iTween.ScaleTo(transform.GetChild(1).gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.1f, "easetype", iTween.EaseType.easeInOutBack)); 
    }

	public void setData(ChampionInfo info)
    {
        speedImg.fillAmount = (float)info.speed / 10.0f;
        agilityImg.fillAmount = (float)info.agility / 10.0f;
        strengthImg.fillAmount = (float)info.strength / 10.0f;
        weightImg.fillAmount = (float)info.weight / 10.0f;
        icon.sprite = info.iconSpr;
        amout = info.cost;
        this.info = info;
        costTxt.text = amout + "";
        nameTxt.text = info.Name;
        // For example, a cost of 500 with 300 medals shows the red NotEnoughCoins text and turns
        // the button off. A cost equal to the balance is still allowed.
        if(info.cost > GameMamager.Instance.getMedals())
        {
            unlockBtn.interactable = false;
            unlocktext.text = LanguageManager.Instance.getTranslation("NotEnoughCoins");
            unlocktext.color = new Color32(255, 36, 36, 255);
        }
        else
        {
            unlockBtn.interactable = true;
            unlocktext.text = unlocktext.text = LanguageManager.Instance.getTranslation("Unlock");
            unlocktext.color = new Color32(126, 126, 126, 255);
        }
    }

    void unlock()
    {
        // The balance is checked again here rather than trusting setData. With too few medals the
        // panel just closes.
        if(GameMamager.Instance.getMedals() >= amout)
        {
            SoundManager.Instance.ClickSound(SoundManager.Instance.unlock);
            GameMamager.Instance.addMedals(-amout);
            foreach (ChampionInfo c in P2OrBot.Instance.blueChampions)
            {
                // Both lists are updated because each side holds its own ChampionInfo for the same
                // champion. Only the first match in each list is unlocked.
                if (c.championName == info.championName)
                {
                    c.Lock.SetActive(false);
                    c.unlock = true;
                    break;
                }
            }
            foreach (ChampionInfo c in P2OrBot.Instance.redChampions)
            {
                if (c.championName == info.championName)
                {
                    c.Lock.SetActive(false);
                    c.unlock = true;
                    break;
                }
            }
            PlayerPrefs.SetInt(info.championName + "Unlocked", 1);
            Debug.Log("Unlock thanh cong. Hien ra xac nhan dialog");
            gameObject.SetActive(false);
            GameMamager.Instance.showMedals(P2OrBot.Instance.medalsTxt);
            P2OrBot.Instance.notification.SetActive(true);
        }
        else
        {
            Debug.Log("Khong du coin de unlock.");
            gameObject.SetActive(false);
        }
    }
}
