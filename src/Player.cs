/*
 * Runs one fighter in a wall-to-wall jumping duel: clinging to a wall, leaping across, bouncing
 * off the ground and ceiling, attacking and picking up items. The flags climb, jump, scroll and
 * stun hold its state. climbing() sets climb and, for an AI player, schedules myBtn.press()
 * through AIW82Jump. Update later calls myBtn.mouseUp() at a time worked out from where the
 * opponent is. After jumping(force) launches the body, a Wall trigger runs hitWall(), which stops
 * it and returns to climbing. LoadInfo uses the components cached in Awake, and setAI must set
 * other before the AI branch of Update reads it.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Shared with ButtonJump: its isBlue picks the sound channel, its chisoChenhlech scales every
    /// AI delay, and its press/mouseUp calls are driven here for an AI player.
    /// </summary>
    public ButtonJump myBtn;
    public Transform wallCheckPoint;
    public Transform groundCheckPoint;
    public Transform headCheckpoint;
    /// <summary>
    /// Its right vector, signed by the facing in localScale.x, sets the direction of the jump
    /// force.
    /// </summary>
    public Transform director;
    public GameObject playerImg;
    public GameObject stunObj;
    public GameObject healingObj;
    public GameObject grabEffectPrefab;
    /// <summary>
    /// Its name is checked so that repeated ground bounces don't restart the looping animation.
    /// </summary>
    public AnimationClip scrollingAnim;

    public string championName;
    public string quote;
    public Sprite climbingSpr;
    public Sprite jumpingSpr;
    public Sprite scrollingSpr;
    public Sprite attackingSpr;
    public Sprite hitSpr;
    public Sprite winSpr;
    public Sprite lostSpr;
    public Sprite celebrateSpr;
    public int strength;

    public bool isAI;
    /// <summary>
    /// The opponent, assigned in setAI; only the AI branch of Update reads it.
    /// </summary>
    Player other;
    /// <summary>
    /// Time of the last AI press; every AI release delay is measured from it.
    /// </summary>
    float AITimePress;

    Rigidbody2D rigidbody;
    SpriteRenderer currentSpr;
    Animation anim;
    BoxCollider2D boxCollider;

    bool climb, jump, scroll, stun;

    /// <summary>
    /// The side of the screen given by this x sign sets the facing in reset and recheck.
    /// </summary>
    Vector2 startPos;

    Vector2 previousPos;
    /// <summary>
    /// Upward bounce force carried between successive ground contacts within one jump.
    /// </summary>
    Vector2 preForce;
    Vector3 startScale;
    bool collideGround;
    /// <summary>
    /// Holds the time at which the current stun ends, not when it began.
    /// </summary>
    float startStunTime;
    /// <summary>
    /// Caches components and records the starting position and scale before anything moves the
    /// body.
    /// </summary>
    void Awake()
    {
        rigidbody = GetComponent<Rigidbody2D>();
        boxCollider = GetComponent<BoxCollider2D>();
        anim = playerImg.GetComponent<Animation>();
        currentSpr = playerImg.GetComponent<SpriteRenderer>();
        startPos = transform.position;
        startScale = transform.localScale;
    }

    void Start()
    {
        // Every fighter begins clinging to its wall.
        previousPos = transform.position;
        climbing();
    }

    /// <summary>
    /// Sprites are matched by asset name "1" to "8"; other names are ignored, and a missing name
    /// keeps the previous sprite.
    /// </summary>
    public void LoadInfo(bool isBlue, CarryInfo info)
    {
        championName = info.championName;
        Object[] sprites = Resources.LoadAll("Images/Champions/" + championName + (isBlue ? "/Blue" : "/Red"), typeof(Sprite));
        foreach (Object spr in sprites) {
            if(spr.name == "1")
                climbingSpr = (Sprite)spr;
            else if (spr.name == "2")
                jumpingSpr = (Sprite)spr;
            else if (spr.name == "3")
                scrollingSpr = (Sprite)spr;
            else if (spr.name == "4")
                attackingSpr = (Sprite)spr;
            else if (spr.name == "5")
                hitSpr = (Sprite)spr;
            else if (spr.name == "6")
                winSpr = (Sprite)spr;
            else if (spr.name == "7")
                lostSpr = (Sprite)spr;
            else if (spr.name == "8")
                celebrateSpr = (Sprite)spr;
        }
        currentSpr.sprite = climbingSpr;
        strength = info.strength;
        // Example: weight 3 gives 0.94 + 0.06 = 1.00.
        rigidbody.mass = 0.94f + info.weight * 0.02f;
        myBtn.setData(info.speed, info.agility);
        // Example: strength 5 gives a 0.7 by 0.7 box, so stronger fighters have larger hitboxes.
        boxCollider.size = new Vector2(0.5f + strength * 0.04f, 0.5f + 0.04f * strength);
        // Example: agility 5 lowers the box by 0.1.
        boxCollider.offset = new Vector2(0f, info.agility * -0.02f);
    }


    /// <summary>
    /// Every trigger, items included, is handled only while jumping; a fighter clinging to a wall
    /// ignores them.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (jump)
        {
            if (col.gameObject.layer == LayerMask.NameToLayer("Wall"))
            {
                transform.position = transform.position;
                // Keeps a fighter that lands on a wall from hanging below height 0.67.
                if(transform.position.y < 0.67f){
                    transform.position = new Vector2(transform.position.x,0.67f);
                }
                hitWall();
                jump = false;
                // Cleared so that the first ground contact of the next jump recomputes its bounce
                // force.
                collideGround = false;
            }
            else if (col.gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                if (jump && !scroll && !stun)
                {
                    // Only a jumping fighter that is neither tumbling nor stunned starts an
                    // attack.
                    GamePlay.Instance.callAttack();
                }
            }
            else if (col.gameObject.layer == LayerMask.NameToLayer("Ground"))
            {
                // The first contact pushes up in proportion to the falling speed, and later
                // contacts in the same jump reuse 80% of the last push. Example: vy -5 gives 475,
                // then 380, then 304.
                if (!collideGround)
                {
                    collideGround = true;
                    preForce = Vector2.up * 95 * -rigidbody.velocity.y;
                }
                else
                {
                    preForce *= 0.8f;
                }
                rigidbody.AddForce(preForce);
                if (myBtn.isBlue)
                    SoundManager.Instance.PlayGroundSound(true);
                else
                    SoundManager.Instance.PlayGroundSound(false);

                // Starts the tumble animation only if it isn't already playing.
                if (!anim.IsPlaying(scrollingAnim.name))
                {
                    scrolling(true);
                }
            }
            else if (col.gameObject.layer == LayerMask.NameToLayer("Top"))
            {
                // Pushes against the upward speed. Example: vy 4 gives a force of -280.
                rigidbody.AddForce(Vector2.up * 70 * -rigidbody.velocity.y);
                if (myBtn.isBlue)
                    SoundManager.Instance.PlayGroundSound(true);
                else
                    SoundManager.Instance.PlayGroundSound(false);
            }
            else if (col.name == "Ice_Wall(Clone)")
            {
                GamePlay.Instance.goIceWall();
                GamePlay.Instance.itemEated();
                Destroy(col.gameObject);
            }
            else if (col.name == "Potion(Clone)")
            {
                // The object's name decides which side is healed.
                GameMamager.Instance.healing(this.name == "Blue_Player" ? true : false);
                StartCoroutine(HealingDone());
                GamePlay.Instance.itemEated();
                Destroy(col.gameObject);

            }
            else if (col.name == "Sudden_Death(Clone)")
            {
                Debug.Log(name + " Dead");  
                GamePlay.Instance.itemEated();
                Destroy(col.gameObject);

            }
            else if (col.name == "Stun(Clone)")
            {
                Debug.Log("Hien hieu ung bi stun");
                stun = true;
                // The stun lasts five seconds; Update ends it.
                startStunTime = Time.time + 5;
                GamePlay.Instance.itemEated();
                Destroy(col.gameObject);
            }
        }
    }


    /// <summary>
    /// While climbing, any overlap stops vertical motion so the fighter stays put on the wall.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (climb)
        {
            if (rigidbody.velocity.y != 0f)
            {
                rigidbody.velocity = Vector2.zero;
            }
        }
    }

    void Update()
    {
        // Clamps to the arena every frame: x in -5..5, y in 0.28..9.
        transform.position = new Vector2(Mathf.Clamp(transform.position.x, -5f, 5f), Mathf.Clamp(transform.position.y, 0.28f, 9f));
        // The AI acts only once the fight has started and only while it is climbing and not
        // stunned.
        if (GamePlay.Instance.getStartFight() && isAI && climb && !stun)
        {
            // g1y is positive when this fighter is above the opponent. The other values are the
            // gaps and the opponent's vertical speed, scaled into seconds.
            float g1x = Mathf.Abs(transform.position.x - other.transform.position.x);
            float g1y = transform.position.y - other.transform.position.y;
            float nhay = g1y / 85f;
            float candaunhay = transform.position.y / 85f;
            float gap = g1x/90f;
            float vtoc = other.rigidbody.velocity.y/20f;

            // Different x scales mean the two face opposite ways. Each branch releases the button
            // once Time.time passes AITimePress plus a delay times chisoChenhlech.
            if (transform.localScale.x != other.transform.localScale.x)
            {
                if (g1x > 8)
                {
                    if (g1y >= 0)
                    {
                        // Example: g1y 0 and y 0.85 give candaunhay 0.01, so the release waits
                        // (0.6 to 0.65 - 0.01) times chisoChenhlech.
                        if (Time.time > AITimePress + (Random.Range(0.6f, 0.65f) + nhay * 1.5f - candaunhay) * myBtn.chisoChenhlech)
                            myBtn.mouseUp();
                    }
                    else
                    {
                        if (Time.time > AITimePress + (Random.Range(0.7f, 0.75f) + nhay - candaunhay) * myBtn.chisoChenhlech)
                            myBtn.mouseUp();
                    }
                }
                else
                {
                    if (g1y >= 0)
                    {
                        // The opponent is falling.
                        if (other.rigidbody.velocity.y < 0)
                        {

                            if (Time.time > AITimePress + (Random.Range(0.45f, 0.5f) - nhay * 1.5f + candaunhay) * myBtn.chisoChenhlech)
                                myBtn.mouseUp();
                        } else
                        {
                            if (Time.time > AITimePress + (Random.Range(0.65f, 0.75f) + nhay - candaunhay) * myBtn.chisoChenhlech)
                                myBtn.mouseUp();
                        }
                    }
                    else
                    {
                        if (other.rigidbody.velocity.y < 0)
                        {
                            if (Time.time > AITimePress + (Random.Range(0.65f, 0.75f) - 2f * gap - candaunhay + nhay) * myBtn.chisoChenhlech)
                                myBtn.mouseUp();
                        }
                        else
                        {
                            if (Time.time > AITimePress + (Random.Range(0.35f, 0.45f) + 2f * nhay + gap - candaunhay - vtoc) * myBtn.chisoChenhlech)
                                myBtn.mouseUp();
                        }
                    }
                }
            } else
            {
                if (g1x < 1.5f)
                {
                    if (g1y >= 0)
                    {
                        if (g1y < 3f)
                        {
                            // Close and nearly level: release almost at once.
                            if (Time.time > AITimePress + 0.05f * myBtn.chisoChenhlech)
                                myBtn.mouseUp();
                        } else
                        {
                            if (Time.time > AITimePress + (Random.Range(0.5f, 0.65f) - nhay - candaunhay) * myBtn.chisoChenhlech)
                                myBtn.mouseUp();
                        }
                    }
                    else
                    {
                        if (Time.time > AITimePress + (Random.Range(0.55f, 0.65f) + nhay - candaunhay) * myBtn.chisoChenhlech)
                            myBtn.mouseUp();
                    }
                }
                else
                {
                    if (g1y >= 0)
                    {
                        if (Time.time > AITimePress + (Random.Range(0.55f, 0.65f) + nhay * 2f - candaunhay) * myBtn.chisoChenhlech)
                            myBtn.mouseUp();
                    }
                    else
                    {
                        if (Time.time > AITimePress + (Random.Range(0.6f, 0.65f) + nhay - candaunhay) * myBtn.chisoChenhlech)
                            myBtn.mouseUp();
                    }
                }
            }
        }
        // On expiry the AI has to be given a new press, because climbing() won't run again while
        // the fighter stays on the wall.
        if (stun)
        {
            if (Time.time > startStunTime)
            {
                setStune(false);
                if (isAI)
                    StartCoroutine(AIW82Jump());
            }
        }
    }

    /// <summary>
    /// Pins the fighter to the wall it just struck and switches it back to climbing.
    /// </summary>
    void hitWall()
    {
        if (myBtn.isBlue)
            SoundManager.Instance.HitWall(true);
        else
            SoundManager.Instance.HitWall(false);
        // The stun marker appears only once the stunned fighter reaches a wall.
        if (stun)
            stunObj.SetActive(true);
        // Turns to face away from the wall it hit. Example: moving right (vx > 0) gives scale x
        // -1.
        transform.localScale = new Vector2(-Mathf.Sign(rigidbody.velocity.x), 1);
        rigidbody.gravityScale = 0;
        rigidbody.velocity = Vector2.zero;
        playerImg.transform.localEulerAngles = Vector3.zero;
        previousPos = transform.position;
        climbing();
    }

    public bool getJump()
    {
        return jump;
    }

    public bool getScroll()
    {
        return scroll;
    }

    public bool getClimb()
    {
        return climb;
    }

    public Rigidbody2D getRigidbody()
    {
        return rigidbody;
    }

    void climbing()
    {
        climb = true;
        currentSpr.sprite = climbingSpr;
        scrolling(false);
        if (isAI)
            StartCoroutine(AIW82Jump());
    }

    /// <summary>
    /// Ignored before the fight starts and while already in the air.
    /// </summary>
    public void jumping(int force)
    {
        if (GamePlay.Instance.getStartFight() && !jump)
        {
            if (myBtn.isBlue)
                SoundManager.Instance.Player1Jump();
            else
                SoundManager.Instance.Player2Jump();
            currentSpr.sprite = jumpingSpr;
            rigidbody.gravityScale = 4;
            rigidbody.AddForce(director.right * transform.localScale.x * force);
            jump = true;
            climb = false;
            // Tells GamePlay that attacks are allowed again for this jump.
            GamePlay.Instance.canAttack = true;
        }
    }

    /// <summary>
    /// Stopping the animation also clears the rotation it left on the image.
    /// </summary>
    public void scrolling(bool scroll)
    {
        if (scroll)
        {
            currentSpr.sprite = scrollingSpr;
            anim.wrapMode = WrapMode.Loop;
            anim.clip = scrollingAnim;
            anim.Play();
        }
        else
        {
            anim.clip = null;
            anim.Stop();
            playerImg.transform.localEulerAngles = Vector3.zero;
        }
        this.scroll = scroll;
    }

    /// <summary>
    /// Freezes the fighter in mid-air with gravity off.
    /// </summary>
    public void attack()
    {
        jump = false;
        rigidbody.velocity = Vector3.zero;
        rigidbody.gravityScale = 0;
        transform.position = transform.position;
    }

    public void reset()
    {
        reset(true);
    }

    /// <summary>
    /// Facing is set from the start side: a negative start x faces +1.
    /// </summary>
    public void reset(bool move)
    {
        jump = false;
        rigidbody.gravityScale = 0;
        transform.localScale = startScale;
        if (startPos.x < 0)
        {
            transform.localScale = new Vector2(1, 1);
        }
        else
        {
            transform.localScale = new Vector2(-1, 1);
        }
        // Waits the same 0.4 s as the move tween, then restores climbing and the facing.
        StartCoroutine(recheck());
        if (move)
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(startPos.x, Random.Range(2f, 6f), 0), "time", 0.4f, "easetype", iTween.EaseType.linear));
    }

    public void setAI(bool AI)
    {
        isAI = AI;
        other = GamePlay.Instance.findPlayer();
        Debug.Log(other.name);
        // Turns off raycasts so that taps no longer reach a button the AI now drives, and hides
        // the button's first child.
        myBtn.GetComponent<UnityEngine.UI.Image>().raycastTarget = !AI;
        myBtn.GetComponent<UnityEngine.UI.Button>().image.sprite = GamePlay.Instance.AIBtn;
        myBtn.transform.GetChild(0).gameObject.SetActive(!AI);
    }

    public bool getStun()
    {
        return stun;
    }

    public void setStune(bool s)
    {
        if (!s)
            startStunTime = Time.time;
        stun = s;
        stunObj.SetActive(s);
    }

    IEnumerator recheck()
    {
        yield return new WaitForSeconds(0.4f);
        // Skipped if the fighter was deactivated during the wait.
        if (gameObject.activeSelf)
        {
            climbing();
            if (startPos.x < 0)
            {
                this.transform.localScale = new Vector2(1, 1);
            }
            else
            {
                this.transform.localScale = new Vector2(-1, 1);
            }
        }
    }

    /// <summary>
    /// Presses after a random 0.05 to 0.1 s and stamps AITimePress, which Update uses as the base
    /// for the release.
    /// </summary>
    IEnumerator AIW82Jump()
    {
        yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
        myBtn.press();
        AITimePress = Time.time;
    }

    /// <summary>
    /// Shows the healing effect for 1.5 s.
    /// </summary>
    IEnumerator HealingDone()
    {
        healingObj.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        healingObj.SetActive(false);

    }
}
