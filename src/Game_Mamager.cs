/*
 * Keeps the match state across scenes. It is created in scene 0, kept alive with
 * DontDestroyOnLoad, and loads scene 1 right away. Each side has 3 health; hits reported by
 * GamePlay lower the victim's health, and reaching zero records a round win, adds to the medal
 * bonus and shows a win ticket. checkNextRound either starts the next round through a delayed
 * coroutine or, once a side has 2 round wins, pays the bonus into saved medals, opens the end
 * panel and resets the match. Most methods call GamePlay.Instance, so they need the gameplay scene
 * to be loaded. CarryInfo carries each fighter's chosen stats between scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class GameMamager : MonoBehaviour {
    public static GameMamager Instance;
    public ReadyFightText rft;
    WinnerNotificate wn;
    public bool singlePlayer;
    int blueWinTime;
    int redWinTime;
    int bonus;
    /// <summary>
    /// Saved under "Medals". It reads as 1 when nothing has been saved yet.
    /// </summary>
    private int medals;
    public CarryInfo blueInfo;
    public CarryInfo redInfo;

    public int getMedals() {
        return medals;
    }

    public void addMedals(int amout) {
        medals += amout;
        PlayerPrefs.SetInt("Medals", medals);
    }

    public void showMedals(Text text) {
        text.text = medals + "";
    }

    void Awake() {
        Debug.Log("Mo khoa 2 nv dau tien");
        // Both unlock flags are written as 1 on every launch.
        PlayerPrefs.SetInt("c1Unlocked", 1);
        PlayerPrefs.SetInt("c2Unlocked", 1);

        Instance = this;
        medals = PlayerPrefs.GetInt("Medals", 1);
        rft = Resources.Load("Prefabs/StartFightLogo", typeof(ReadyFightText)) as ReadyFightText;
        wn = Resources.Load("Prefabs/Winner Notificate", typeof(WinnerNotificate)) as WinnerNotificate;
        DontDestroyOnLoad(this);

        // Duplicate guard. This new copy is put out before its other components wake and then
        // destroyed, and Instance stays on the persistent one, which holds the match state.
        GameMamager[] gm = FindObjectsOfType(typeof(GameMamager)) as GameMamager[];
        if (FindObjectsOfType(GetType()).Length > 1) {
            // Points Instance at whichever found copy is not this one.
            Instance = gm[0] == this ? gm[1] : gm[0];
            gameObject.SetActive(false);
            Destroy(gameObject);
        }

        Application.LoadLevel(1);
    }

    /// <summary>
    /// The starting health matches the three HUD icons each side has.
    /// </summary>
    private int blueHealth = 3;
    private int redHealth = 3;
    private int round = 1;

    // player 2 bi danh
    public void blueAttack() {
        // Red's health is lowered before updateHealth, so the new count is the icon index; 3→2
        // animates icon [2].
        redHealth--;
        GamePlay.Instance.updateHealth(false, redHealth);
        GamePlay.Instance.redPlayer.setStune(false);
        if (redHealth == 0) {
            blueWin();
            GamePlay.Instance.updateWin(true);
        }
    }

    // player 1 bij danh
    public void redAttack() {
        blueHealth--;
        GamePlay.Instance.updateHealth(true, blueHealth);
        GamePlay.Instance.bluePlayer.setStune(false);
        if (blueHealth == 0) {
            redWin();
            GamePlay.Instance.updateWin(false);
        }
    }

    public void healing(bool isBluePlayer) {
        if (isBluePlayer) {
            // Health grows by one only between 1 and 2. The icon at the new count minus one is
            // shown again in white, so 2→3 restores icon [2].
            if (blueHealth < 3 && blueHealth > 0) {
                blueHealth++;
            }
            GamePlay.Instance.blueHealth[blueHealth - 1].SetActive(true);
            GamePlay.Instance.blueHealth[blueHealth - 1].GetComponent<SpriteRenderer>().color = Color.white;
        } else {
            if (redHealth < 3 && redHealth > 0) {
                redHealth++;
            }
            GamePlay.Instance.redHealth[redHealth - 1].SetActive(true);
            GamePlay.Instance.redHealth[redHealth - 1].GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    public void resetRound() {
        blueHealth = 3;
        redHealth = 3;
        GamePlay.Instance.resetHealthIcons();
        GamePlay.Instance.redPlayer.setStune(false);
        GamePlay.Instance.bluePlayer.setStune(false);
        GamePlay.Instance.cleanRound();
    }

    public void resetMatch() {
        // Round state is reset first, through GamePlay, before the match counters and tickets.
        resetRound();
        round = 1;
        blueWinTime = 0;
        redWinTime = 0;
        bonus = 0;
        GamePlay.Instance.resetWinTicket();
    }

    void blueWin() {
        blueWinTime++;
        round++;
        // Single-player pays 3 per blue round win and 1 per red one; two-player pays 2 for either
        // side.
        if (singlePlayer) {
            bonus += 3;
        } else {
            bonus += 2;
        }
        Debug.Log("blue win " + blueWinTime);
    }

    void redWin() {
        redWinTime++;
        round++;
        if (singlePlayer) {
            bonus ++;
        } else {
            bonus += 2;
        }
        Debug.Log("red win " + redWinTime);
    }

    public bool isBlueWin() {
        // Returns true whenever blue still has health, including mid-round.
        if (blueHealth == 0) {
            return false;
        } else {
            return true;
        }
    }

    public bool isBlueVictory() {
        // Two round wins end the match, so this is a best of three.
        if (blueWinTime >= 2) {
            return true;
        } else {
            return false;
        }
    }

    public bool getLastHit() {
        if (blueHealth <= 0 || redHealth <= 0) {
            return true;
        } else {
            return false;
        }
    }

    public int getRound() {
        return round;
    }

    public int getBlueHealth() {
        return blueHealth;
    }

    public int getRedHealth() {
        return redHealth;
    }

    public void thongBaoWin(bool isBlue) {
        Debug.Log("Hien ra bang thong bao player win");
        WinnerNotificate cm = (WinnerNotificate)Instantiate(wn);
        cm.show(isBlue);
        // Stopping the fight halts item spawning and the freeze slide in GamePlay.Update.
        GamePlay.Instance.setStartFight(false);
    }

    public void checkNextRound() {
        int max;
        if (blueWinTime > redWinTime) {
            max = blueWinTime;
        } else {
            max = redWinTime;
        }

        // With neither side at 2 wins, the match continues. The coroutine runs resetRound before
        // yielding, so health is reset before rebornPlayer.
        if (max < 2) {
            // sang vong moi
            Debug.Log("Sang van moi"); 
            StartCoroutine(GiaiLao());
            GamePlay.Instance.rebornPlayer();
        } else {
            Debug.Log("mo scene chua panel end game + mo quang cao");
            StopRecordGame();

            // Example: single-player, blue wins 2–1 → 3+1+3 = 7, then +2 for the victory = 9
            // medals.
            if (singlePlayer && isBlueVictory()) {
                bonus += 2;
            } 

            ShowAdmob.Instance.ShowInterstitial();

            addMedals(bonus);

            // Mo bang tong ket ket qua tran dau
            GamePlay.Instance.endGamePanel.gameObject.SetActive(true);
            GamePlay.Instance.endGamePanel.setData(isBlueVictory(), blueInfo, redInfo, bonus);
            SoundManager.Instance.PlayFinalAudienceSound();
            SoundManager.Instance.PlayFinishGame();
            // This runs after setData, which has already been given the bonus value, so the panel
            // keeps the match totals.
            resetMatch();
        }
    }

    /// <summary>
    /// Shows the round number, resets health and stuns, then starts the fight after 1.5 s.
    /// </summary>
    IEnumerator GiaiLao() {
        ReadyFightText r = Instantiate(rft);
        r.setRound(round);
        resetRound();
        yield return new WaitForSeconds(1.5f);
        GamePlay.Instance.setStartFight(true);
    }

    public void StartRecordGame() {
        if (Everyplay.IsSupported() && !Everyplay.IsRecording()) {
            Everyplay.StartRecording();
        }
    }

    public void StopRecordGame() {
        if (Everyplay.IsSupported() && Everyplay.IsRecording()) {
            Everyplay.StopRecording();
        }
    }

    public void ReplayPrevious() {
        if (Everyplay.IsSupported()) {
            Everyplay.PlayLastRecording();
        }
    }

    public void SaveReplayToDevice() {
    }
}

/// <summary>
/// Plain data for one fighter. isBlue tells which side it belongs to.
/// </summary>
public class CarryInfo {
    public bool isBlue;
    public string championName;
    public int speed;
    public int agility;
    public int strength;
    public int weight;
    public string quote;

    public CarryInfo(bool blue, string name, int spd, int agl, int str, int wei, string quo) {
        isBlue = blue;
        championName = name;
        speed = spd;
        agility = agl;
        strength = str;
        weight = wei;
        quote = quo;
    }
}
