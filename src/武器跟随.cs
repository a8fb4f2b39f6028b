/*
 * Holds this object 4.5 units beside and 5 units above Doge, on the side set by Doge's x scale: a
 * negative scale puts it left and a positive scale puts it right.
 */
using UnityEngine;

public class 武器跟随 : MonoBehaviour
{
    public bool isfollow1;
    public bool isfollow2;
    public Transform Doge;
    public void follow()
    { 
        // MoveTowards returns the current position only when the object is already at the target,
        // so this test snaps the object whenever it is off target.
        if (Doge.localScale.x< 0 && transform.position !=Vector3.MoveTowards(transform.position, new Vector3(Doge.position.x - 4.5f, Doge.position.y + 5f,Doge.position.z), 10f))
        transform.position = new Vector3(Doge.position.x - 4.5f, Doge.position.y + 5f, Doge.position.z);
        if (Doge.localScale.x > 0 && transform.position != Vector3.MoveTowards(transform.position, new Vector3(Doge.position.x + 4.5f, Doge.position.y + 5f, Doge.position.z), 10f))
            transform.position = new Vector3(Doge.position.x + 4.5f, Doge.position.y + 5f, Doge.position.z);
       
    }
    void Update()
    {
        follow();
    }
}
