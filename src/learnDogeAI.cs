/*
 * Drives one enemy. It walks toward Doge while within 100 units on x and takes damage and
 * knockback from triggers tagged attack. At zero health it drops a coin once, plays the death
 * animation and is destroyed two seconds later. ishurt, set for 0.2 seconds by playerattack,
 * pauses Movement and drives the touch animator flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class learnDogeAI : MonoBehaviour
{
    public float health = 12;
    public Rigidbody2D rb;
    public float speed;
    public Animator istouching;
    public bool ishurt;
    public GameObject boold;
    public bool setcoin= true;
    public GameObject coin;
    public Collider2D coll;
    public bool attack;
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "attack")
        {
            // Damage comes from the attack component on the entering collider. Each hit starts its
            // own 0.2 second hurt timer.
            health -= other.GetComponent<attack>().damage;
            StartCoroutine(playerattack());
            Instantiate(boold, transform.position, Quaternion.identity);
            
        }
        
        // Runs for any trigger entered during the hurt window, including the hit just taken. The
        // enemy is pushed 40 units per second away from the other collider and given the scale
        // Movement uses when walking toward it.
        if (ishurt)
        {
            if (transform.position.x < other.gameObject.transform.position.x)
            {
              
                transform.localScale = new Vector3(-1, 1, 1);
                rb.velocity = new Vector2(-40f, -10f);
            }

            if (transform.position.x > other.gameObject.transform.position.x)
            {
                
                transform.localScale = new Vector3(1, 1, 1);
                rb.velocity = new Vector2(40f, 10f);
            }
        }
    }
    IEnumerator playerattack()
    {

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
            // setcoin makes the coin drop only once, because this block repeats every frame while
            // health stays at or below zero.
            if (setcoin)
            {
                Instantiate(coin, transform.position, Quaternion.identity);
                setcoin = false;
            }
            istouching.SetBool("death",true);
            // Freezing x and disabling the collider stop sliding and further hits while the death
            // animation plays.
            rb.constraints = RigidbodyConstraints2D.FreezePositionX;
            coll.enabled = false;
            Destroy(gameObject, 2f);
        }
        if (ishurt)
        {
            istouching.SetBool("touch", true);
        }
        else
        {
            istouching.SetBool("touch", false);
        }

        Movement();

    }
    private void Start()
    {
        rb.GetComponent<Rigidbody2D>();
    }
    void Movement()
    {
        // Chases only when not hurt, alive and within 100 units of Doge on x. At equal x, neither
        // branch runs and velocity is left unchanged.
        if (!ishurt && health > 0 && Mathf.Abs(transform.position.x - GameObject.Find("Doge").transform.position.x) <= 100f )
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
