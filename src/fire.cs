/*
 * Launches a fireball that takes its damage from the PlayerController on Doge and its direction
 * from Doge's x scale, then destroys itself after one second.
 */
using UnityEngine;

public class fire : MonoBehaviour
{
    public float damage;
    public Rigidbody2D rb;
    public float speed;
    void Start()
    {
        damage = GameObject.Find("Doge").GetComponent<PlayerController>().firedamage;
        rb = GetComponent<Rigidbody2D>();
        // The scale mapping is the reverse of enemyFire: scale -1 sends it along its right, and
        // scale 1 sends it left and mirrors it.
        if (GameObject.Find("Doge").transform.localScale.x == -1)
        {
            rb.velocity = transform.right * speed;
            transform.localScale = new Vector3(1, 1, 1);
        }
        if (GameObject.Find("Doge").transform.localScale.x == 1)
        {
            rb.velocity = new Vector2(-speed, rb.velocity.y);
            transform.localScale = new Vector3(-1, 1, 1);
        }
       
        Destroy(gameObject, 1f);
    }
}
