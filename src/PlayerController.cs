/*
 * Runs a 2D player character each frame. It checks ground contact, shows health on three life
 * icons and, unless the player is hurt, dead or sprinting, applies keyboard and joystick movement
 * and jumping. Touching something tagged enemy or enemyFire knocks the player back, sets the hurt
 * state and opens a half-second window in which hits are ignored. Shop button handlers spend gold
 * to raise stats or to spawn skill objects, and the shop's stat texts are refreshed every frame.
 * Sprint state and duration are read each frame from the sprint button clone that addsprint
 * creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    //组件和变量
    public Rigidbody2D rb;
    public float speed;
    public float jumpforce;
    public Joystick joystick;
    public LayerMask ground;
    public Collider2D coll;
    public Collider2D attack;
    /// <summary>
    /// Air jumps left. It is refilled to otherjump on every frame the collider touches the ground
    /// layer.
    /// </summary>
    public int extraJump;
    public Animator hurtanim;
    public Animator deathanim;
    public Animator attackanim;
    public int gold;
    public bool Isdeath;

    /// <summary>
    /// Only the values 3, 2, 1 and at most 0 change the life icons. Above 3 (reachable through
    /// lifeadd) no branch matches, so the icons keep their last state.
    /// </summary>
    public int health = 3;
    /// <summary>
    /// Countdown for the invulnerability window, reset to 0.5 seconds each time it expires.
    /// </summary>
    private float timer = 0.5f;
    public float attackend;
    public bool Ishurt;
    public bool isGround;
    public bool isattack;
    public float overattack;

    //UI
    public CanvasGroup UI1;
    public CanvasGroup UI2;
    public CanvasGroup UI3;
    public CanvasGroup UI4;
    public CanvasGroup life1;
    public CanvasGroup life2;
    public CanvasGroup life3;
    public CanvasGroup deathmenu;
    public GameObject fireposition;
    public GameObject sprintposition;
    public Text goldnumber;
    public Text Damage;
    public Text Speed;
    public Text Jumphige;
    public Text Jumpnumber;
    public Text attackspeed;

    public GameObject fire;
    public GameObject sprintUI;
    public GameObject rotateknife;
    public AudioSource buy;
    public AudioSource cantbuy;
    public AudioSource Lifeadd;
    public AudioSource jump;
    public AudioSource getgold;
    public AudioSource hurtaudio;

    /// <summary>
    /// Air jumps granted per landing. jumpadd raises it, and the new value takes effect at the next
    /// grounded frame.
    /// </summary>
    public int otherjump = 1;
    public int firedamage = 25;
    public float sprintspeed;
    public float sprinttime;
    public bool issprint;
    /// <summary>
    /// Both damage handlers require this to be true. It starts false unless set in the Inspector,
    /// so the first half second of play also ignores hits.
    /// </summary>
    public bool canHurt;
    //跳跃
    public void newjump()
    {
        // The refill runs on every grounded frame, so a jump taken from the ground only keeps its
        // decrement once the collider stops touching the ground layer.
        if (isGround)
        {
            extraJump = otherjump;
        }
        if (Input.GetButtonDown("Jump") && extraJump > 0)
        {
            jump.Play();
            rb.velocity = new Vector2(rb.velocity.x, jumpforce);
            extraJump--;
        }
        // Covers otherjump being 0. Then extraJump stays 0 and the first branch never fires, so
        // this is the only way to jump from the ground.
        if (Input.GetButtonDown("Jump") && extraJump == 0 && isGround)
        {
            jump.Play();
            rb.velocity = new Vector2(rb.velocity.x, jumpforce);
        }
    }
    //跳跃
    public void newjump1()
    {
        // Uses the same counting as newjump but does not read the Jump button, so every call tries
        // to jump.
        if (isGround)
        {
            extraJump = otherjump;
        }
        if (extraJump > 0)
        {
            jump.Play();
            rb.velocity = new Vector2(rb.velocity.x, jumpforce);
            extraJump--;
        }
        if (extraJump == 0 && isGround)
        {
            jump.Play();
            rb.velocity = new Vector2(rb.velocity.x, jumpforce);
        }
    }
    /// <summary>
    /// The order matters. Ground contact is read first, so the jump logic and the icons use this
    /// frame's state, and the hurt and death checks run after input so a hit stops control from the
    /// next frame on.
    /// </summary>
    void Update()
    {
        //是否接触地面
        isGround = coll.IsTouchingLayers(ground);
        //生命值UI更新
        if (health == 3)
        {
            // Icons are hidden from life1 upward as health falls, for example health 2 hides only
            // life1.
            life1.GetComponent<CanvasGroup>().alpha = 1;
            life2.GetComponent<CanvasGroup>().alpha = 1;
            life3.GetComponent<CanvasGroup>().alpha = 1;
        }
        if (health == 2)
        {
            life1.GetComponent<CanvasGroup>().alpha = 0;
            life2.GetComponent<CanvasGroup>().alpha = 1;
            life3.GetComponent<CanvasGroup>().alpha = 1;
        }
        if (health == 1)
        {
            life1.GetComponent<CanvasGroup>().alpha = 0;
            life2.GetComponent<CanvasGroup>().alpha = 0;
            life3.GetComponent<CanvasGroup>().alpha = 1;
        }
        if (health <= 0)
        {
            life1.GetComponent<CanvasGroup>().alpha = 0;
            life2.GetComponent<CanvasGroup>().alpha = 0;
            life3.GetComponent<CanvasGroup>().alpha = 0;

            // Nothing in this class clears Isdeath again, so input stays disabled once health
            // reaches 0.
            Isdeath = true;
        }
        //受伤和死亡状态控制
        if (!Ishurt && !Isdeath&&!issprint)
        {
            // Movement runs before Movement1. A nonzero joystick then overwrites the keyboard
            // velocity, while an idle joystick leaves it in place.
            newjump();
            Movement();
            Movement1();
            // The animator reads hurt as -1 for normal and 1 for hurt.
            hurtanim.SetFloat("hurt", -1);
        }
        //冲刺
        sprint();
        //受伤状态
        if (Ishurt)
        {
            // canHurt is forced false on every hurt frame. The hurt state ends once horizontal
            // speed falls below 30. Knockback starts at 40 and movement input is off meanwhile, so
            // only physics slows the body.
            canHurt = false;
            if (Mathf.Abs(rb.velocity.x) < 30)
            {
                Ishurt = false;
            }
            hurtanim.SetFloat("hurt", 1);
        }
        //角色无法受伤状态
        if(!canHurt)
        {
            // For example, at 60 frames per second this takes about 30 frames before hits count
            // again.
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            if (timer <= 0)
            {
                timer = 0.5f;
                canHurt = true;
            }
        }
        //死亡状态
        if (Isdeath)
        {
            // Disabling blocksRaycasts on UI1 to UI4 stops those panels from taking clicks.
            deathanim.SetBool("isdeath", true);
            UI1.GetComponent<CanvasGroup>().blocksRaycasts = false;
            UI2.GetComponent<CanvasGroup>().blocksRaycasts = false;
            UI3.GetComponent<CanvasGroup>().blocksRaycasts = false;
            // This runs on every frame while dead, so Deathmenu calls keep being scheduled. Each
            // call sets the same two values.
            Invoke("Deathmenu", 3);
            UI4.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        if (!Isdeath)
        {
            deathanim.SetBool("isdeath", false);
        }
        //超商UI数值
        Damage.text = GameObject.Find("Doge/attack").GetComponent<attack>().damage.ToString();
        Speed.text = speed.ToString();
        Jumphige.text = jumpforce.ToString();
        Jumpnumber.text = extraJump.ToString();
        attackspeed.text = GameObject.Find("Doge/attack").GetComponent<attack>().overattack.ToString("f1");
    }
    //死亡菜单
    public void Deathmenu()
    {
        // Makes the death menu visible and clickable.
        deathmenu.GetComponent<CanvasGroup>().blocksRaycasts = true;
        deathmenu.GetComponent<CanvasGroup>().alpha = 1;
    }
    //冲刺
    public void sprint()
    {
        // Gated by a flag on the shop item component. The sprint button clone must exist once that
        // flag is true, because both of its values are read from it every frame.
        if (GameObject.Find("UI/超商/商品1").GetComponent<商品生成>().havesprint)
        {
            issprint = GameObject.Find("UI/冲刺技能位置/冲刺技能(Clone)").GetComponent<sprintbutton>().issprint;
            sprinttime = GameObject.Find("UI/冲刺技能位置/冲刺技能(Clone)").GetComponent<sprintbutton>().sprinttime;
            if (issprint)
            {
                // Movement sets localScale.x to -1 for input to the right, so -1 sprints in the +x
                // direction and 1 in the -x direction.
                if (transform.localScale.x == -1)
                {
                    rb.velocity = new Vector2(sprintspeed, rb.velocity.y);
                }
                if (transform.localScale.x == 1)
                {
                    rb.velocity = new Vector2(-sprintspeed, rb.velocity.y);
                }
                // A new coroutine starts on each frame that issprint is true.
                StartCoroutine(losecoll());
            }
            
        }
    }
    IEnumerator losecoll()
    {
        // As a trigger the collider passes through bodies, and Unity then reports enemy contact
        // only through OnTriggerEnter2D, which reacts to the Coin and enemyFire tags. Y is frozen
        // so the dash stays level.
        coll.isTrigger = true;
        rb.constraints = RigidbodyConstraints2D.FreezePositionY;
        yield return new WaitForSeconds(sprinttime);
        rb.constraints = RigidbodyConstraints2D.None;
        rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        coll.isTrigger = false;
    }
    //键盘移动
    public void Movement()
    {
        // GetAxisRaw yields -1, 0 or 1, so full speed applies at once. Velocity x is overwritten
        // even at 0, which stops the player when no key is held.
        float horizontalmovement = Input.GetAxisRaw("Horizontal");
        float rawmovement = Input.GetAxisRaw("Horizontal");
            rb.velocity = new Vector2(rawmovement * speed, rb.velocity.y);
        if (horizontalmovement < 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        if (horizontalmovement > 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    //摇杆移动
    public void Movement1()
    {
        float horizontalmovement = joystick.Horizontal;
        float rawmovement = joystick.Horizontal;
        // Writing only on nonzero input keeps the keyboard result when the stick is idle.
        if (rawmovement != 0)
        {
            rb.velocity = new Vector2(rawmovement * speed, rb.velocity.y);
        }
        if (horizontalmovement < 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        if (horizontalmovement > 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    /// <summary>
    /// Knockback pushes away from the enemy. An enemy to the right gives (-40, -10), one to the
    /// left gives (40, 10). At equal x neither branch fires.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //接触怪物受伤判定
        if (collision.gameObject.tag == "enemy" && transform.position.x < collision.gameObject.transform.position.x && canHurt)
        {
            hurtaudio.Play();
            rb.velocity = new Vector2(-40, -10);
            Ishurt = true;
            health -= 1;
        }
        if (collision.gameObject.tag == "enemy" && transform.position.x > collision.gameObject.transform.position.x && canHurt)
        {
            hurtaudio.Play();
            rb.velocity = new Vector2(40, 10);
            Ishurt = true;
            health -= 1;
        }
    }
    public void Coin()
    {
        getgold.Play();
        // Random.Range with integers excludes the maximum, so each coin adds 2 to 9 gold.
        gold += Random.Range(2, 10);
        goldnumber.text = gold.ToString();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //捡金币
        if(collision.gameObject.tag=="Coin")
        {
            getgold.Play();
            gold += Random.Range(2, 10);
            goldnumber.text = gold.ToString();
            // The coin is deactivated rather than destroyed.
            collision.gameObject.SetActive(false);
        }
        //接触怪物受伤判定
        if (collision.gameObject.tag == "enemyFire" && transform.position.x < collision.gameObject.transform.position.x && canHurt)
        {
            hurtaudio.Play();
            rb.velocity = new Vector2(-40, -10);
            Ishurt = true;
            health -= 1;
        }
        if (collision.gameObject.tag == "enemyFire" && transform.position.x > collision.gameObject.transform.position.x && canHurt)
        {
            hurtaudio.Play();
            rb.velocity = new Vector2(40, 10);
            Ishurt = true;
            health -= 1;
        }
    }
    //超商按键
    //升级子弹伤害
    public void buttondamage()
    {
        // Does not check the balance. The caller must make sure gold covers the 10-gold price, or
        // gold goes negative. The same holds for the other handlers below, except
        // buttonoverattack.
        GameObject.Find("Doge/attack").GetComponent<attack>().damage++;
        gold -= 10;
        goldnumber.text = gold.ToString();
        buy.Play();
    }
    //升级跳跃
    public void buttonjumpforce()
    {
        jumpforce += 1;
        gold -= 10;
        goldnumber.text = gold.ToString();
        buy.Play();
    }
    //移动升级
    public void buttonspeed()
    {
        speed += 1;
        gold -= 10;
        goldnumber.text = gold.ToString();
        buy.Play();
    }
    //攻速提升
    public void buttonoverattack()
    {
        // Needs 15 gold and an interval of at least 0.1. For example 0.3 becomes 0.2. If either
        // check fails, nothing happens and no sound plays.
        if (gold >= 15 && GameObject.Find("Doge/attack").GetComponent<attack>().overattack >= 0.1)
        {
            GameObject.Find("Doge/attack").GetComponent<attack>().overattack -= 0.1f;
            gold -= 15;
            goldnumber.text = gold.ToString();
            buy.Play();
        }
    }
    //生命增加
    public void lifeadd()
    {
        Lifeadd.Play();
        // Health can pass 3 here, and then the icons stay full.
        health += 1;
        gold -= 25;
        goldnumber.text = gold.ToString();
    }
    //跳跃增加
    public void jumpadd()
    {
        buy.Play();
        otherjump += 1;
        gold -= 30;
        goldnumber.text = gold.ToString();
    }
    //火球系统
    public void addfire()
    {
        buy.Play();
        // The fire skill object is parented under the UI slot at the fireposition marker.
        Instantiate(fire, fireposition.transform.position, Quaternion.identity, GameObject.Find("UI/火球技能位置").transform);
        gold -= 50;
        goldnumber.text = gold.ToString();
    }
    //冲刺技能
    public void addsprint()
    {
        buy.Play();
        // Instantiate names the copy with a "(Clone)" suffix. That is the exact path sprint and
        // addsprinttime look up.
        Instantiate(sprintUI, sprintposition.transform.position, Quaternion.identity, GameObject.Find("UI/冲刺技能位置").transform);
        gold -= 35;
        goldnumber.text = gold.ToString();
    }
    //火球伤害升级
    public void addfiredamage()
    {
        buy.Play();
        firedamage += 5;
        gold -= 10;
        goldnumber.text = gold.ToString();
    }
    //冲刺时间增加
    public void addsprinttime()
    {
        buy.Play();
        // Requires the sprint button clone, so addsprint has to have run first.
        GameObject.Find("UI/冲刺技能位置/冲刺技能(Clone)").GetComponent<sprintbutton>().sprinttime += 0.05f;
        gold -= 15;
        goldnumber.text = gold.ToString();
    }
    //飞刀技能
    public void addrotateknife()
    {
        buy.Play();
        // Spawned at the player's position with no parent.
        Instantiate(rotateknife,transform.position , Quaternion.identity);
        gold -= 40;
        goldnumber.text = gold.ToString();
    }
    //金币不足
    IEnumerator noenough()
    {
        // Shows the not-enough-gold notice for 0.7 seconds. Overlapping calls each hide it after
        // their own delay.
        GameObject.Find("UI/超商/金币不足").GetComponent<CanvasGroup>().alpha = 1;
        yield return new WaitForSeconds(0.7f);
        GameObject.Find("UI/超商/金币不足").GetComponent<CanvasGroup>().alpha = 0;
    }
    public void notenough()
    {
        // Plays the refusal sound and starts the notice timer.
        cantbuy.Play();
        StartCoroutine(noenough());
    }
}
