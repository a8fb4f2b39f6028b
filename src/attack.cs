/*
 * Runs a melee attack, started either by the attack input button or by calling Attack1. Each
 * attack plays audios[0] and starts two coroutines: one locks out new attacks and holds the
 * animator's attack bool for overattack seconds, and the other enables the attack1 collider for
 * waittime seconds. A trigger touching an object tagged enemy plays audios[1].
 */
using UnityEngine;
using System.Collections;

public class attack : MonoBehaviour {
    /// <summary>
    /// Set and cleared only by PlayerAttack; while it is true, new attacks are ignored.
    /// </summary>
    public bool isattack = false;
    public bool canattack = false;
    public Animator attackanim;
    public float overattack;
    public Collider2D attack1;
    public float damage;
    /// <summary>
    /// Index 0 is the swing sound and index 1 is the hit sound, so the array needs at least two
    /// clips.
    /// </summary>
    public AudioClip[] audios;
    public float waittime;
    /// <summary>
    /// Switching the shared AudioSource to the hit clip interrupts any swing sound still playing.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag =="enemy")
        {
            GetComponent<AudioSource>().clip = audios[1];
            GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Performs the same steps as the input branch in Update, for callers outside this script.
    /// </summary>
    public void Attack1()
    {
        if (isattack == false)
        {

            GetComponent<AudioSource>().clip = audios[0];
            GetComponent<AudioSource>().Play();
            StartCoroutine(PlayerAttack());
            StartCoroutine(TimeAttack());
        }

        
    }

    IEnumerator PlayerAttack()
    {
        isattack = true;
        attackanim.SetBool("attack", true);
        // The lockout runs independently of waittime, so the collider window can end before or
        // after the lockout.
        yield return new WaitForSeconds(overattack);
        isattack = false;
        attackanim.SetBool("attack", false);


    }

    IEnumerator TimeAttack()
    {
        // Only while this is enabled can the weapon collider register hits.
        attack1.enabled = true;
        yield return new WaitForSeconds(waittime);

        attack1.enabled = false;
    }
    private void Update()
    {
        if (Input.GetButtonDown("attack"))
        {
            // This check blocks repeat presses during an attack from stacking coroutines.
            if (isattack == false)
            {

                GetComponent<AudioSource>().clip = audios[0];
                GetComponent<AudioSource>().Play();
                StartCoroutine(PlayerAttack());
                StartCoroutine(TimeAttack());
            }
        }
    }
}
