/*
 * Runs the champion select screen for the blue and red sides and is reached through the static
 * Instance. Awake decides from GameMamager whether red is a bot or a second player, and for a bot
 * it blocks taps on red buttons. Start shows the medals and makes an opening pick for each side.
 * Every pick runs through ChooseChampionBtn.choose, which calls back into AimPick and
 * ShowChampionData to move the marker, fill the stat bars and swap the portrait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class P2OrBot : MonoBehaviour {

    public static P2OrBot Instance;

    private bool isBot;

    private Vector3 outBluePicPos, outRedPicPos;
    private Vector3 startBluePicPos, startRedPicPos;
    public GameObject bluePickImage;
    public GameObject redPickImage;
    public Text redText;

    public ChampionInfo[] redChampions;
    public ChampionInfo[] blueChampions;

    public UnLockPanel unlockPanel;

    public GameObject notification;

    public Text medalsTxt;

    public SpriteRenderer blueSR;
    public SpriteRenderer redSR;

    public Image blueSpeed, blueAgility, blueStrength, blueWeight;
    public Image redSpeed, redAgility, redStrength, redWeight;
    public Text blueNameText, redNameText;

    void Awake()
    {
        Instance = this;

        // When GameMamager.Instance is missing, this loads level 0, turns itself off so that Start
        // does not run, and skips the rest of Awake.
        if (GameMamager.Instance == null)
        {
            Application.LoadLevel(0);
            enabled = false;
            return;
        }
        // Each portrait's outer position is 8 units out from where it starts, to the left for blue
        // and to the right for red. The portrait slides there while its sprite changes and then
        // returns to the recorded start.
        startBluePicPos = blueSR.transform.position;
        startRedPicPos = redSR.transform.position;
        outBluePicPos = startBluePicPos + new Vector3(-8, 0, 0);
        outRedPicPos = startRedPicPos + new Vector3(8, 0, 0);
        if (GameMamager.Instance.singlePlayer == true)
        {
            isBot = true;
            redText.text = "BOT";
            foreach (ChampionInfo c in redChampions)
            {
                // A bot's red champions take no taps, because its picks come from AutoPick.
                c.GetComponent<Image>().raycastTarget = false;
            }
        }
        else
        {
            isBot = false;
            redText.text = "P2";
            foreach (ChampionInfo c in redChampions)
            {
                c.GetComponent<Image>().raycastTarget = true;
            }
        }
    }

    void Start()
    {
        GameMamager.Instance.showMedals(medalsTxt);
        startBluePick();
        // In single player, the blue pick has already made the bot pick red through AutoPick.
        // startRedPick then finds redInfo set and selects that same champion again.
        startRedPick();
    }

    /// <summary>
    /// Finds the first champion on the chosen side whose championName equals name and runs its
    /// button's choose. If nothing matches, nothing is picked.
    /// </summary>
    private void pickChampion(bool isBlue, string name)
    {
        if (isBlue)
        {
            foreach (ChampionInfo c in blueChampions)
            {
                if (c.championName.Equals(name))
                {
                    c.GetComponent<ChooseChampionBtn>().choose();
                    break;
                }
            }
        }
        else
        {
            foreach (ChampionInfo c in redChampions)
            {
                if (c.championName.Equals(name))
                {
                    c.GetComponent<ChooseChampionBtn>().choose();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// With no stored blue pick, chooses a random unlocked blue champion. Random.Range with int
    /// bounds excludes the upper bound, so the index runs from 0 to Count-1, and at least one
    /// champion must be unlocked.
    /// </summary>
    private void startBluePick()
    {
        List<ChampionInfo> list = new List<ChampionInfo>();
        foreach(ChampionInfo c in blueChampions)
        {
            if (c.unlock)
                list.Add(c);
        }
        if (GameMamager.Instance.blueInfo == null)
        {
            ChampionInfo c = list[Random.Range(0, list.Count)];

            c.GetComponent<ChooseChampionBtn>().choose();
        }
        else
        {
            pickChampion(true, GameMamager.Instance.blueInfo.championName);
        }
    }

    /// <summary>
    /// Mirrors startBluePick for the red side and redInfo.
    /// </summary>
    private void startRedPick()
    {
        List<ChampionInfo> list = new List<ChampionInfo>();
        foreach (ChampionInfo c in redChampions)
        {
            if (c.unlock)
                list.Add(c);
        }
        if (GameMamager.Instance.redInfo == null)
        {
            ChampionInfo c = list[Random.Range(0, list.Count)];

            c.GetComponent<ChooseChampionBtn>().choose();
        }
        else
        {
            pickChampion(false, GameMamager.Instance.redInfo.championName);
        }
    }

    /// <summary>
    /// Redraws random red champions until it lands on an unlocked one, so at least one must be
    /// unlocked. It does nothing when red is a second player.
    /// </summary>
    public void AutoPick()
    {
        if (isBot == true)
        {
            ChampionInfo c = redChampions[Random.Range(0, redChampions.Length)];
            while (!c.unlock)
                c = redChampions[Random.Range(0, redChampions.Length)];

            c.GetComponent<ChooseChampionBtn>().choose();
        }
    }

    /// <summary>
    /// Slides the side's pick marker to the tapped button's position over 0.2 seconds.
    /// </summary>
    public void AimPick(bool isBlue, Vector3 targetPos)
    {
        if (isBlue)
        {
            iTween.MoveTo(bluePickImage.gameObject, iTween.Hash("position", targetPos, "time", 0.2f, "easetype", iTween.EaseType.easeInOutExpo));
        }
        else
        {
            iTween.MoveTo(redPickImage.gameObject, iTween.Hash("position", targetPos, "time", 0.2f, "easetype", iTween.EaseType.easeInOutExpo));
        }
    }

    /// <summary>
    /// Stats are read on a 0 to 10 scale, so a speed of 7 fills the bar to 0.7. The portrait slides
    /// out over 0.2 seconds, and moveIn waits the same 0.2 seconds before swapping the sprite. The
    /// sprite therefore changes once the portrait has reached its outer position.
    /// </summary>
    public void ShowChampionData(bool isBlue, ChampionInfo info)
    {
        if (isBlue)
        {
            blueSpeed.fillAmount = (float)info.speed / 10.0f;
            blueAgility.fillAmount = (float)info.agility / 10.0f;
            blueStrength.fillAmount = (float)info.strength / 10.0f;
            blueWeight.fillAmount = (float)info.weight / 10.0f;
            blueNameText.text = info.Name;
            iTween.MoveTo(blueSR.gameObject, iTween.Hash("position", outBluePicPos, "time", 0.2f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            redSpeed.fillAmount = (float)info.speed / 10.0f;
            redAgility.fillAmount = (float)info.agility / 10.0f;
            redStrength.fillAmount = (float)info.strength / 10.0f;
            redWeight.fillAmount = (float)info.weight / 10.0f;
            redNameText.text = info.Name;
            iTween.MoveTo(redSR.gameObject, iTween.Hash("position", outRedPicPos, "time", 0.2f, "easetype", iTween.EaseType.linear)); ;
        }
        StartCoroutine(moveIn(isBlue, info.championSpr));
    }

    /// <summary>
    /// Sets the new portrait and slides it back to the start position recorded in Awake.
    /// </summary>
    IEnumerator moveIn(bool isBlue, Sprite picture)
    {
        yield return new WaitForSeconds(0.2f);
        if (isBlue)
        {
            blueSR.sprite = picture;
            iTween.MoveTo(blueSR.gameObject, iTween.Hash("position", startBluePicPos, "time", 0.2f, "easetype", iTween.EaseType.linear)); ;
        }
        else
        {
            redSR.sprite = picture;
            iTween.MoveTo(redSR.gameObject, iTween.Hash("position", startRedPicPos, "time", 0.2f, "easetype", iTween.EaseType.linear)); ;
        }
    }

}
