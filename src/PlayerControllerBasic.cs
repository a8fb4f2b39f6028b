/*
 * Runs a simpler player with the same ground check, life icons, jumping, keyboard and joystick
 * movement, knockback and death menu as the fuller controller. It has no shop, sprint, stat texts
 * or invulnerability window. Coins are picked up through solid collisions here instead of
 * triggers.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControllerBasic : MonoBehaviour
{
    //组件和变量
    public Rigidbody2D rb;
    public float speed;
    public float jumpforce;
    public Joystick joystick;
    public LayerMask ground;
    public Collider2D coll;
    public Collider2D attack;
    public int extraJump;
    public Animator hurtanim;
    public Animator deathanim;
    public Animator attackanim;

    public int gold;
    public bool Isdeath;

    /// <summary>
    /// Only 3, 2, 1 and at most 0 change the icons. Reaching 0 sets Isdeath, which this class never
    /// clears.
    /// </summary>
    public int health = 3;

    public float attackend;
    public bool Ishurt;
    public bool isGround;
    public bool isattack;
    public float overattack;

    //UI
    public CanvasGroup UI1;
    public CanvasGroup UI2;
    public CanvasGroup UI3;
    public CanvasGroup life1;
    public CanvasGroup life2;
    public CanvasGroup life3;
    public CanvasGroup deathmenu;

    public Text goldnumber;

    public AudioSource jump;
    public AudioSource getgold;
    public AudioSource hurtaudio;

    /// <summary>
    /// Air jumps granted per landing, refilled into extraJump on every grounded frame.
    /// </summary>
    public int otherjump = 1;
    //跳跃
    public void newjump()
    {
        if (isGround)
        {
            // The refill repeats while touching ground, so a jump's decrement sticks only after
            // the collider leaves the ground layer.
            extraJump = otherjump;
        }
        if (Input.GetButtonDown("Jump") && extraJump > 0)
        {
            jump.Play();
            rb.velocity = new Vector2(rb.velocity.x, jumpforce);
            extraJump--;
        }
        // Lets grounded jumps happen when otherjump is 0 and the first branch can never fire.
        if (Input.GetButtonDown("Jump") && extraJump == 0 && isGround)
        {
            jump.Play();
            rb.velocity = new Vector2(rb.velocity.x, jumpforce);
        }
    }
    //跳跃
    public void newjump1()
    {
        if (isGround)
        {
            extraJump = otherjump;
        }
        // Same counting as newjump without the button check, so each call tries to jump.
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
    /// Ground contact and the health icons update before input. Input runs only when the player is
    /// neither hurt nor dead.
    /// </summary>
    void Update()
    {
        //是否接触地面
        isGround = coll.IsTouchingLayers(ground);
        //生命值UI更新
        if (health == 3)
        {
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

            Isdeath = true;
        }
        //受伤和死亡状态控制
        if (!Ishurt && !Isdeath)
        {
            newjump();
            Movement();
            // Runs after Movement, so a nonzero joystick overrides the keyboard velocity.
            Movement1();
            hurtanim.SetFloat("hurt", -1);
        }
        //受伤状态
        if (Ishurt)
        {
            // Hurt ends once horizontal speed drops below 30. Knockback starts at 40, and physics
            // alone slows it because movement is off.
            if (Mathf.Abs(rb.velocity.x) < 30)
            {
                Ishurt = false;
            }
            hurtanim.SetFloat("hurt", 1);
        }
        //死亡状态
        if (Isdeath)
        {
            deathanim.SetBool("isdeath", true);
            UI1.GetComponent<CanvasGroup>().blocksRaycasts = false;
            UI2.GetComponent<CanvasGroup>().blocksRaycasts = false;
            UI3.GetComponent<CanvasGroup>().blocksRaycasts = false;
            // Called again on every dead frame, which keeps scheduling Deathmenu after 3 seconds.
            Invoke("Deathmenu", 3);
        }
        if (!Isdeath)
        {
            deathanim.SetBool("isdeath", false);
        }
    }
    //死亡菜单
    public void Deathmenu()
    {
        deathmenu.GetComponent<CanvasGroup>().blocksRaycasts = true;
        deathmenu.GetComponent<CanvasGroup>().alpha = 1;
    }
    //键盘移动
    public void Movement()
    {
        float horizontalmovement = Input.GetAxisRaw("Horizontal");
        float rawmovement = Input.GetAxisRaw("Horizontal");
        // Raw axis input of -1, 0 or 1 replaces velocity x, so releasing the key stops the player.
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
        // Skipping zero input keeps the keyboard velocity when the stick is idle.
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
    /// With no invulnerability check, every new enemy contact costs one health and pushes away from
    /// the enemy, by (-40, -10) or (40, 10). At equal x neither branch fires.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {

        //接触怪物受伤判定
        if (collision.gameObject.tag == "enemy" && transform.position.x < collision.gameObject.transform.position.x)
        {
            hurtaudio.Play();
            rb.velocity = new Vector2(-40, -10);
            Ishurt = true;
            health -= 1;
        }
        if (collision.gameObject.tag == "enemy" && transform.position.x > collision.gameObject.transform.position.x)
        {
            hurtaudio.Play();
            rb.velocity = new Vector2(40, 10);
            Ishurt = true;
            health -= 1;
        }
        if(collision.gameObject.tag=="Coin")
        {
            getgold.Play();
            // The integer Random.Range excludes 10, so a coin gives 2 to 9 gold.
            gold += Random.Range(2, 10);
            goldnumber.text = gold.ToString();
            // The coin is hidden, not destroyed.
            collision.gameObject.SetActive(false);
        }
    }
}
