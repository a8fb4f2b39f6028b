/*
 * Gives a minor enemy three hit points that only attack-tagged triggers reduce; each hit spawns a
 * blood effect and sets the animator's touch flag for 0.1 seconds, and Update destroys the object
 * at zero health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyhurt : MonoBehaviour
{
    public Rigidbody2D body;
    public Animator istouching;
    public bool ishurt;
    public int health = 3;

    public GameObject boold;
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "attack")
        {
            health--;
            StartCoroutine(playerattack());
            Instantiate(boold, transform.position, Quaternion.identity);
        }
    }

    IEnumerator playerattack()//玩家需要做受伤处理
    {
        ishurt = true;
        yield return new WaitForSeconds(0.1f);
        ishurt = false;
    }


    
    void Update()
    {
        if(health <= 0)
        {
            // Destroy takes effect at the end of the frame, so the animator update below still
            // runs once.
            Destroy(gameObject);
        }


        if (ishurt)
        {
            istouching.SetBool("touch", true);
        }
        else
        {
            istouching.SetBool("touch", false);
        }


    }



}
