/*
 * Patrols a body between two x bounds taken from marker children. Start detaches the markers so
 * they stay in place, records their x positions and destroys them. Every frame, Movement sets the
 * horizontal velocity and flips the direction and scale at each bound.
 */
using UnityEngine;

public class moveground : MonoBehaviour
{
    public bool isleft = true;
    public Rigidbody2D rb;
    public Transform leftpoint;
    public Transform rightpoint;
    public float leftx;
    public float rightx;
    public float speed;
    void Start()
    {
        rb.GetComponent<Rigidbody2D>();
        transform.DetachChildren();
        leftx = leftpoint.position.x;
        rightx=rightpoint.position.x;
        Destroy(leftpoint.gameObject);
        Destroy(rightpoint.gameObject);
    }

    void Movement()
    {
        if (isleft)
        {
            rb.velocity = new Vector2(-speed,rb.velocity.y);
            if (transform.position.x <= leftx)
            {
                transform.localScale = new Vector3(-1, 1, 1);
                isleft = false;
            }
        }
        // This is not an else branch: on the frame isleft turns false, this block also runs, so
        // the body turns right at once.
        if (!isleft)
        {
            rb.velocity = new Vector2(speed, rb.velocity.y);
            if (transform.position.x >= rightx)
            {
                transform.localScale = new Vector3(1, 1, 1);
                isleft = true;
            }
        }
    }

    void Update()
    {
        Movement();
    }
}
