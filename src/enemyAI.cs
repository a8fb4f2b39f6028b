/*
 * Moves an enemy toward the object named Doge whenever it is within 100 units horizontally, and
 * takes damage from attack, rotateattack and fire triggers. A hit sets ishurt for 0.2 seconds,
 * which stops chasing and drives the touch animation. On death it pays the player once through
 * Coin, freezes X, disables its collider and deactivates after 2 seconds. OnEnable resets that
 * state with health scaled by the spawner's wave number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyAI : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speed;
    /// <summary>
    /// OnEnable overwrites this with 12 plus the wave number, for example wave 3 gives 15.
    /// </summary>
    public float health = 12;
    public Animator istouching;
    public bool ishurt;
    public GameObject boold;
    public GameObject coin;
    public Collider2D coll;
    /// <summary>
    /// Ensures Coin and the delayed deactivation run once per life, even though Update sees health
    /// at most 0 on every frame.
    /// </summary>
    public bool setcoin = true;
    public bool attack;
    public  void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag=="attack")
        {
            health -= other.GetComponent<attack>().damage;
            // StartCoroutine runs up to the first yield at once, so ishurt is already true when
            // the knockback check below runs.
            StartCoroutine(playerattack());
            Instantiate(boold,transform.position,Quaternion.identity);
        }
        if (other.tag == "rotateattack")
        {
            // Fixed damage of 8, whatever the source's stats.
            health -= 8;
            StartCoroutine(playerattack());
            Instantiate(boold, transform.position, Quaternion.identity);
        }
        if(other.tag=="fire")
        {
            health -= other.GetComponent<fire>().damage;
            StartCoroutine(playerattack());
            Instantiate(boold, transform.position, Quaternion.identity);
        }
        // This also runs for triggers with other tags while ishurt is still set from an earlier
        // hit. At equal x neither direction applies.
        if(ishurt)
        {
            if (transform.position.x < other.gameObject.transform.position.x)
            {
                transform.localScale = new Vector3(-1, 1, 1);
                rb.velocity = new Vector2(-40, -10);
            }
            if (transform.position.x > other.gameObject.transform.position.x)
            {
                transform.localScale = new Vector3(1, 1, 1);
                rb.velocity = new Vector2(40, 10);
            }
            
        }
    }
    IEnumerator playerattack()
    {
       // With overlapping hits, an earlier coroutine can clear ishurt before a later hit's 0.2
       // seconds are up.
       ishurt = true;
       yield return new WaitForSeconds(0.2f);
       ishurt = false;
    }
    public void death()
    {
        gameObject.SetActive(false);
    }
    void Update()
    {
        if (health <= 0)
        {
            if(setcoin)
            {
                setcoin = false; 
                GameObject.Find("Doge").GetComponent<PlayerController>().Coin();
                Invoke("death", 2);
            }
            // Freezing X and disabling the collider keep the corpse in place and out of further
            // hits.
            istouching.SetBool("death",true);
            rb.constraints=RigidbodyConstraints2D.FreezePositionX;
            coll.enabled = false; 
        }
        if(ishurt)
        {
            istouching.SetBool("touch", true);
        }
        else
        {
            istouching.SetBool("touch", false);
        }
        Movement();
    }
    private void OnEnable()
    {
        setcoin = true;
        rb.constraints = RigidbodyConstraints2D.None;
        rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        // Health is set on every activation, so a re-enabled enemy comes back with full,
        // wave-scaled health.
        health = 12 + GameObject.Find("portal/生成点").GetComponent<随机生成>().wavenumber;
        istouching.SetBool("death", false);
        coll.enabled = true;
    }
    void Start()
    {
        rb.GetComponent<Rigidbody2D>();
    }
    void Movement()
    {
        // Chasing stops while hurt, after death, or beyond 100 units. At equal x no branch changes
        // velocity.
        if(!ishurt&&health>0 &&Mathf.Abs(transform.position.x - GameObject.Find("Doge").transform.position.x)<=100)
        {
            if (transform.position.x > GameObject.Find("Doge").transform.position.x)
            {
              rb.velocity = new Vector2(-speed, rb.velocity.y);
              transform.localScale = new Vector3(1, 1, 1);
            }
            if (transform.position.x < GameObject.Find("Doge").transform.position.x)
            {
              rb.velocity = new Vector2(speed, rb.velocity.y);
              transform.localScale = new Vector3(-1, 1, 1);
            }
        }
        
    }
}
