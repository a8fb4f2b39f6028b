/*
 * Runs a boss enemy: tagged trigger hits lower its health and briefly set a hurt flag that knocks
 * it away from the hitter. Each frame, Update mirrors that flag into the animator and calls
 * Movement. Once the object named Doge is within 80 units horizontally, Movement fills the health
 * bars, faces the boss toward Doge and, each time the timer runs out, picks a jump, a fireball or
 * a spawned enemy. At zero health Update plays the death animation and disables collision, and
 * death hides the boss two seconds later; OnEnable restores health and physics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossController : MonoBehaviour
{
    public Rigidbody2D body;
    public float speed;
    public float jump;
    public Animator istouching;
    public bool ishurt;
    public float bosshealth;
    public GameObject boold;
    public Collider2D coll;
    public bool attack;
    public float timer;
    public float timeMax;
    public GameObject fire;

    public GameObject enemy;

    public GameObject healthBar;
    public GameObject booldText;
    public GameObject slowText;


    public bool setcoin = true;

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "attack")
        {
            // Damage is read from the hitter's attack or fire component, or is a flat 8 for
            // rotateattack; a collider with none of these tags still reaches the knockback check
            // below.
            bosshealth -= other.GetComponent<attack>().damage;
            StartCoroutine(playerattack());
            Instantiate(boold, transform.position, Quaternion.identity);
        }
        if (other.tag == "rotateattack")
        {
            bosshealth -= 8f;
            StartCoroutine(playerattack());
            Instantiate(boold, transform.position, Quaternion.identity);
        }
        if (other.tag == "fire")
        {
            bosshealth -= other.GetComponent<fire>().damage;
            StartCoroutine(playerattack());
            Instantiate(boold, transform.position, Quaternion.identity);
        }


        // StartCoroutine runs playerattack up to its first yield at once, so a hit sets ishurt
        // before this check and the knockback happens in the same call, e.g. a hitter to the right
        // gives velocity (-40, -10); equal x positions leave velocity unchanged.
        if (ishurt)
        {
         
            if (transform.position.x < other.gameObject.transform.position.x)
            {
                transform.localScale = new Vector3(-3, 3, 1);
                body.velocity = new Vector2(-40, -10);
            }
            if (transform.position.x > other.gameObject.transform.position.x)
            {
                transform.localScale = new Vector3(3, 3, 1);
                body.velocity = new Vector2(40, 10);
            }
        }
    }

    IEnumerator playerattack()//玩家需要做受伤处理
    {
        ishurt = true;
        yield return new WaitForSeconds(0.2f);
        ishurt = false;
    }

    public void death()
    {
        healthBar.SetActive(false);
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (bosshealth <= 0)
        {
            // Pays 30 coins and queues the removal once per defeat; OnEnable re-arms it.
            if (setcoin)
            {
                for (int x = 0; x < 30; x++)
                {
                    GameObject.Find("Doge").GetComponent<PlayerController>().Coin();
                }
                setcoin = false;
                Invoke("death", 2f);
            }
            istouching.SetBool("death",true);
            // This replaces the FreezeRotation set in OnEnable with an X freeze only, so the body
            // can still fall while dying.
            body.constraints = RigidbodyConstraints2D.FreezePositionX;
            coll.enabled = false;

        }

        if (ishurt)
            istouching.SetBool("touch", true);
        else
            istouching.SetBool("touch", false);

        Movement();

    }

    void OnEnable()
    {
        setcoin = true;
        body.constraints = RigidbodyConstraints2D.None;
        // Overwrites the line above, leaving only rotation frozen and clearing the X freeze set at
        // death.
        body.constraints = RigidbodyConstraints2D.FreezeRotation;
        // 200 must match the divisor used for both bar fills in Movement.
        bosshealth = 200;
        istouching.SetBool("death", false);
        coll.enabled = true;
    }

    // Use this for initialization
    void Start()
    {
        body.GetComponent<Rigidbody2D>();

    }

    private void Movement()
    {
        if (bosshealth <= 0)
        {
  
            return;
        }
        // Beyond 80 units the boss stays idle and its attack timer pauses; the health bar is not
        // hidden here.
        if(Mathf.Abs(transform.position.x - GameObject.Find("Doge").transform.position.x) > 80)
        {
            return;
        }

        healthBar.SetActive(true);
        booldText.GetComponent<Image>().fillAmount = bosshealth / 200;
        // The slow bar trails the real one at 0.08 per second: dropping from 200 to 150 leaves a
        // 0.25 gap that takes about 3.1 seconds to close, and the next check snaps it to the exact
        // value once it dips below, or up after a reset.
        if(slowText.GetComponent<Image>().fillAmount >= bosshealth / 200)
        {
            slowText.GetComponent<Image>().fillAmount -= Time.deltaTime * 0.08f;
        }

        if (slowText.GetComponent<Image>().fillAmount < bosshealth / 200)
        {
            slowText.GetComponent<Image>().fillAmount= bosshealth / 200;
        }


        if (transform.position.x > GameObject.Find("Doge").transform.position.x)
        {
            transform.localScale = new Vector3(3, 3, 1);
        }
        if (transform.position.x < GameObject.Find("Doge").transform.position.x)
        {
            transform.localScale = new Vector3(-3, 3, 1);
        }

        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        // Checked after the decrement, so the action fires in the same frame the timer runs out.
        if (timer <= 0)
        {
            timer = timeMax;

            // The integer range excludes 5, so three timers in five make a jump toward Doge, one a
            // fireball, one an enemy.
            int num = UnityEngine.Random.Range(0, 5);

  

            if (num == 0 || num == 1 || num == 2)
            {
                if (transform.position.x > GameObject.Find("Doge").transform.position.x)
                {
                    body.velocity = new Vector2(-speed, jump);
                }
                if (transform.position.x < GameObject.Find("Doge").transform.position.x)
                {
                    body.velocity = new Vector2(speed, jump);
                }
            }
            if(num == 3)//3火
            {
                //生成火球
                Instantiate(fire, new Vector3(transform.position.x, transform.position.y-5, transform.position.z), Quaternion.identity);
            }
            if (num == 4)
            {
                // The offset is -2 times the x scale: with scale 3 (Doge to the left) the enemy
                // appears 6 units left, on Doge's side.
                Instantiate(enemy, new Vector3(transform.position.x-2*transform.localScale.x, transform.position.y, transform.position.z), Quaternion.identity);



            }

        }

    }
}
