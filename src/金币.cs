/*
 * Half a second after its first frame, moves the coin once toward Doge by at most speed units.
 * Later frames only log its position.
 */
using UnityEngine;

public class 金币 : MonoBehaviour
{
    public float speed=5;
    public bool isIns=true;
    private void Update()
    {
        Debug.Log(transform.position);
        if (isIns)
        {
            Invoke("getcoin", 0.5f);
            isIns = false;
        }
    }

    public void getcoin()
    {
        transform.localPosition = Vector3.MoveTowards(transform.position, GameObject.Find("Doge").transform.position, speed);
    }
}
