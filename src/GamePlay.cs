/*
 * Runs one round of the fight in the gameplay scene. While the fight is started, Update clamps the
 * camera rig's height, spawns a random pickup when the item timer runs out, and during a freeze
 * drags climbing fighters down. callAttack picks the attacking fighter by height and state, hides
 * both fighters, plays an attack clip between them and reports the hit to GameMamager, which calls
 * back into updateHealth and updateWin for the HUD icons. Other code reaches this object through
 * the static Instance set in Awake. GameMamager.Instance must already exist when OnEnable and
 * Start run.
 */
using UnityEngine;
using System.Collections;

public class GamePlay : MonoBehaviour {
    public static GamePlay Instance;
    /// <summary>
    /// Parent of the main camera; Update keeps its height inside a fixed band.
    /// </summary>
    Transform camTransform;
    // bien cho cai camera 1

    bool startFight;

    /// <summary>
    /// Prefabs for pickups; each spawn picks one of them at random with equal odds.
    /// </summary>
    public GameObject[] items;

    /// <summary>
    /// Latest spawned pickup; Unity's null check turns true once it has been destroyed.
    /// </summary>
    GameObject currentItem;
    public Transform[] iceWalls;
    /// <summary>
    /// True from goIceWall until startIceWallTime passes or cleanRound ends the freeze early.
    /// </summary>
    bool freezing;

    /// <summary>
    /// Icons are indexed by remaining health: a hit that drops health from 3 to 2 animates icon
    /// [2].
    /// </summary>
    public GameObject[] blueHealth;
    public GameObject[] redHealth;
    public GameObject[] blueWinTicket;
    public GameObject[] redWinTicket;
    public GameObject singlePlayerPanel;
    public GameObject twoPlayersPanel;
    public GameObject howToPlay;
    public EndGameOptions endGamePanel;

    public Player bluePlayer;
    public Player redPlayer;
    public AttackClip attackClip;
    /// <summary>
    /// One-shot latch: callAttack clears it whether or not a hit actually lands.
    /// </summary>
    public bool canAttack;

    // cho bien random item
    float itemTime;
    bool createdItem;

    /// <summary>
    /// Holds the time the freeze ends (Time.time + 12 when it starts), not the time it began.
    /// </summary>
    float startIceWallTime;

    public Sprite AIBtn;

    /// <summary>
    /// If the persistent manager is missing, the scene was opened directly, so scene 0 is loaded to
    /// create it first, and this script turns itself off so that Start does not run without it.
    /// </summary>
    void OnEnable() {
        if (GameMamager.Instance == null) {
            Application.LoadLevel(0);
            enabled = false;
        } else {
            // resetMatch calls back into GamePlay.Instance, which works here because Awake on this
            // object runs before OnEnable.
            GameMamager.Instance.resetMatch();
        }
    }

    void Awake() {
        Instance = this;

        // targetFrameRate is ignored while vSync is on, so vSync is switched off first.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        StartRecordGame();

        camTransform = Camera.main.transform.parent;
    }

    void Start() {
        if (GameMamager.Instance.singlePlayer) {
            singlePlayerPanel.SetActive(true);
            twoPlayersPanel.SetActive(false);
        } else {
            singlePlayerPanel.SetActive(false);
            twoPlayersPanel.SetActive(true);
        }

        loadPlayerInfo();
    }

    void Update() {
        if (startFight) {
            // camera
            camTransform.position = new Vector2(camTransform.position.x, Mathf.Clamp(camTransform.position.y, 0.84f, 7.65f));

            // itemTime is set by itemEated 10 to 14 seconds ahead; createdItem stops a second
            // spawn until the timer is rearmed.
            if (Time.time > itemTime && !createdItem) {
                currentItem = (GameObject)Instantiate(items[Random.Range(0, items.Length)],
                                    new Vector2(Random.Range(-3.5f, 3.5f), Random.Range(1.0f, 7.8f)), Quaternion.identity);
                // The collider is switched on after 2 s, so the new pickup can't be touched right
                // away.
                StartCoroutine(ActiveItem(currentItem, 2.0f));
                Destroy(currentItem.gameObject, 10.0f);
                // The item is destroyed at 10 s, and the fade starts at 9.4 s. That fade also
                // rearms the item timer.
                StartCoroutine(HiddenEffect(
                    currentItem.GetComponent<Animation>(), 9.4f
                ));

                createdItem = true;
            }

            if (freezing) {
                // Each climbing fighter above y 0.4 slides down 0.75 units per second; over the
                // full 12 s freeze that is up to 9 units.
                if (Time.time < startIceWallTime) {
                    if (bluePlayer.getClimb()) {
                        if (bluePlayer.transform.position.y > 0.4f) {
                            bluePlayer.transform.Translate(Vector2.down * 0.75f * Time.deltaTime);
                        }
                    }
                    if (redPlayer.getClimb()) {
                        if (redPlayer.transform.position.y > 0.4f) {
                            redPlayer.transform.Translate(Vector2.down * 0.75f * Time.deltaTime);
                        }
                    }
                } else {
                    freezing = false;
                }
            }
        }
    }

    void loadPlayerInfo() {
        bluePlayer.LoadInfo(true, GameMamager.Instance.blueInfo);
        redPlayer.LoadInfo(false, GameMamager.Instance.redInfo);
    }

    public void itemEated() {
        // Random.Range with ints excludes the upper bound, so the delay is 10–14 whole seconds.
        itemTime = Time.time + Random.Range(10, 15);
        createdItem = false;
    }

    /// <summary>
    /// The higher fighter attacks, unless it is climbing or scrolling, in which case the lower one
    /// does. For example, with blue at y 3 and red at y 1, blue attacks, but if blue is climbing,
    /// red does. On equal heights red counts as the higher one.
    /// </summary>
    public void callAttack() {
        if (canAttack) {
            SoundManager.Instance.PlayAudience2Sound();

            if (bluePlayer.transform.position.y > redPlayer.transform.position.y) {
                if (bluePlayer.getClimb() || bluePlayer.getScroll()) {
                    redAttack();
                } else {
                    blueAttack();
                }
            } else {
                if (redPlayer.getClimb() || redPlayer.getScroll()) {
                    blueAttack();
                } else {
                    redAttack();
                }
            }
            canAttack = false;
        }
    }

    public void cleanRound() {
        // This rearms the item timer. HiddenEffect with delay 0 then plays the fade at once, and
        // the item is destroyed 0.6 s later.
        itemEated();
        if (currentItem != null) {
            Destroy(currentItem.gameObject, 0.6f);
            StartCoroutine(HiddenEffect(
                currentItem.GetComponent<Animation>(), 0f
            ));
        }

        // The freeze is cut short only if more than 2 s of it remain. Otherwise it runs out on its
        // own in Update.
        if (freezing && startIceWallTime - Time.time > 2.0f) {
            startIceWallTime = Time.time;
            freezing = false;
            bool first = false;
            foreach (Transform iceWall in iceWalls) {
                // StopRewindAnim is called once, before the first wall, and PlayAnimation is then
                // called for every wall.
                if (!first) {
                    Tools.Instance.StopRewindAnim();
                    first = true;
                }
                Tools.Instance.PlayAnimation(iceWall.GetComponent<Animation>(), "Wall Freezing Anim", 0.0f, true);
            }
        }
    }

    /// <summary>
    /// Attacks deactivate both fighters, so they are switched back on before reset.
    /// </summary>
    public void rebornPlayer() {
        bluePlayer.gameObject.SetActive(true);
        redPlayer.gameObject.SetActive(true);
        bluePlayer.reset();
        redPlayer.reset();
    }

    public void goIceWall() {
        // The freeze lasts 12 s. The wall animation is played again at 11 s with the last flag set
        // to true, one second before freezing clears.
        startIceWallTime = Time.time + 12.0f;
        freezing = true;
        Debug.Log("chuyen 2 buc tuong thanh 2 khoi bang");
        foreach (Transform iceWall in iceWalls) {
            Tools.Instance.PlayAnimation(iceWall.GetComponent<Animation>(), "Wall Freezing Anim", 0.0f, false);
            Tools.Instance.PlayAnimation(iceWall.GetComponent<Animation>(), "Wall Freezing Anim", 11.0f, true);
        }
    }

    /// <summary>
    /// Blue lands the hit only while jumping and not scrolling. GameMamager.blueAttack then lowers
    /// red's health and may end the round.
    /// </summary>
    void blueAttack() {
        // player 2 bij danh
        if (bluePlayer.getJump() && !bluePlayer.getScroll()) {
            bluePlayer.attack();
            GameMamager.Instance.blueAttack();
            bluePlayer.gameObject.SetActive(false);
            bluePlayer.healingObj.SetActive(false);
            redPlayer.scrolling(true);
            redPlayer.gameObject.SetActive(false);
            redPlayer.healingObj.SetActive(false);
            // The clip appears at the fighters' midpoint. For example, with blue at (1,4) and red
            // at (3,2) it appears at (2,3). Its x scale copies blue's facing.
            AttackClip ac = (AttackClip)Instantiate(attackClip, new Vector2((bluePlayer.transform.position.x + redPlayer.transform.position.x) / 2, (bluePlayer.transform.position.y + redPlayer.transform.position.y) / 2), Quaternion.identity);
            ac.loadSprite(bluePlayer.attackingSpr, redPlayer.hitSpr, bluePlayer.winSpr, redPlayer.lostSpr);
            ac.transform.localScale = new Vector2(bluePlayer.transform.localScale.x, 1);
            // The grab effect sits 0.3 units above the clip and is removed after 0.66 s.
            GameObject hitGrab = (GameObject)Instantiate(bluePlayer.grabEffectPrefab, ac.transform.position + new Vector3(0, 0.3f, 0), Quaternion.identity);
            Destroy(hitGrab, 0.66f);
        }
    }

    /// <summary>
    /// Mirror of blueAttack, with red as the attacker and blue set scrolling.
    /// </summary>
    void redAttack() {
        // player 2 danh
        if (redPlayer.getJump() && !redPlayer.getScroll()) {
            redPlayer.attack();
            GameMamager.Instance.redAttack();
            bluePlayer.scrolling(true);
            bluePlayer.gameObject.SetActive(false);
            redPlayer.gameObject.SetActive(false);
            bluePlayer.healingObj.SetActive(false);
            redPlayer.healingObj.SetActive(false);
            AttackClip ac = (AttackClip)Instantiate(attackClip, new Vector2((bluePlayer.transform.position.x + redPlayer.transform.position.x) / 2, (bluePlayer.transform.position.y + redPlayer.transform.position.y) / 2), Quaternion.identity);
            ac.loadSprite(redPlayer.attackingSpr, bluePlayer.hitSpr, redPlayer.winSpr, bluePlayer.lostSpr);
            ac.transform.localScale = new Vector2(redPlayer.transform.localScale.x, 1);
            GameObject hitGrab = (GameObject)Instantiate(redPlayer.grabEffectPrefab, ac.transform.position + new Vector3(0, 0.3f, 0), Quaternion.identity);
            Destroy(hitGrab, 0.66f);
        }
    }

    /// <summary>
    /// currentHealth is the count after the hit, so it must be 0 to length-1. The icon plays its
    /// animation and is hidden 1 s later.
    /// </summary>
    public void updateHealth(bool isBlueHealth, int currentHealth) {
        if (isBlueHealth) {
            blueHealth[currentHealth].GetComponent<Animation>().Play();
            StartCoroutine(W82Hidden(blueHealth[currentHealth]));

        } else {
            redHealth[currentHealth].GetComponent<Animation>().Play();
            StartCoroutine(W82Hidden(redHealth[currentHealth]));
        }
    }

    /// <summary>
    /// Shows the first hidden ticket. If every ticket is already shown, nothing changes.
    /// </summary>
    public void updateWin(bool isBlueWin) {
        if (isBlueWin) {
            foreach (GameObject go in blueWinTicket) {
                if (!go.activeSelf) {
                    go.SetActive(true);
                    break;
                }
            }
        } else {
            foreach (GameObject go in redWinTicket) {
                if (!go.activeSelf) {
                    go.SetActive(true);
                    break;
                }
            }
        }
    }

    public void resetHealthIcons() {
        // Icons hidden by W82Hidden are reactivated and their tint is reset to white.
        foreach (GameObject go in blueHealth) {
            go.SetActive(true);
            go.GetComponent<SpriteRenderer>().color = Color.white;
        }
        foreach (GameObject go in redHealth) {
            go.SetActive(true);
            go.GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    public void resetWinTicket() {
        foreach (GameObject go in blueWinTicket) {
            go.SetActive(false);
        }
        foreach (GameObject go in redWinTicket) {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Starting the fight rearms the item timer, so the first pickup comes 10–14 s into the round.
    /// </summary>
    public void setStartFight(bool s) {
        startFight = s;
        if (s) {
            itemEated();
        }
    }

    public bool getStartFight() {
        return startFight;
    }

    /// <summary>
    /// Returns blue unless blue is the AI. Red's flag is not checked.
    /// </summary>
    public Player findPlayer() {
        if (!bluePlayer.isAI) {
            return bluePlayer;
        } else {
            return redPlayer;
        }
    }

    /// <summary>
    /// Returns null when neither fighter is AI.
    /// </summary>
    public Player getAI() {
        if (bluePlayer.isAI) {
            return bluePlayer;
        } else if (redPlayer.isAI) {
            return redPlayer;
        } else {
            return null;
        }
    }

    #region coroutine
    /// <summary>
    /// The 1 s wait lets the health icon's animation play before it disappears.
    /// </summary>
    IEnumerator W82Hidden(GameObject go) {
        yield return new WaitForSeconds(1f);
        go.SetActive(false);
    }
    /// <summary>
    /// Plays the "Items" clip backward from its end. anim reads as null if the item was destroyed
    /// first, and then the item timer is not rearmed here.
    /// </summary>
    IEnumerator HiddenEffect(Animation anim, float time) {
        yield return new WaitForSeconds(time);
        if (anim != null) {
            anim["Items"].speed = -1;
            anim["Items"].time = anim["Items"].length;
            anim.Play("Items");
            itemEated();
        }
    }

    IEnumerator ActiveItem(GameObject item, float sec) {
        yield return new WaitForSeconds(sec);
        // The item may be gone already, when a round was cleaned in the meantime.
        if (item != null) {
            item.GetComponent<BoxCollider2D>().enabled = true;
        }
    }
    #endregion

    /// <summary>
    /// Starts recording only when the platform supports it and no recording is running. GameMamager
    /// stops it at match end.
    /// </summary>
    public void StartRecordGame() {
        if (Everyplay.IsSupported() && !Everyplay.IsRecording()) {
            Everyplay.StartRecording();
        }
    }
}
