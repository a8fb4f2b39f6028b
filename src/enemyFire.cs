/*
 * Sets a projectile's velocity and facing from the x scale of the object named Doge at spawn, then
 * destroys the projectile after three seconds.
 */
using UnityEngine;

public class enemyFire : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speed;
    void Start()
    {
        
        rb = GetComponent<Rigidbody2D>();
        // At scale 1 it flies along its own right; at -1 it moves left at speed and keeps any
        // vertical velocity. Any other scale leaves velocity unset.
        if (GameObject.Find("Doge").transform.localScale.x == 1)
        {
            rb.velocity = transform.right * speed;
            transform.localScale = new Vector3(1, 1, 1);
        }
        if (GameObject.Find("Doge").transform.localScale.x == -1)
        {
            rb.velocity = new Vector2(-speed,rb.velocity.y);
            transform.localScale = new Vector3(-1, 1, 1);
        }
       
        Destroy(gameObject, 3f);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        
    }
}
