/*
 * Shows pass once player reaches this object's x; nothing here hides it again.
 */
using UnityEngine;

public class 通关 : MonoBehaviour
{
    public GameObject player;
    public GameObject pass;
    public void Update()
    {
        if(player.transform.position.x>=transform.position.x)
        {
            pass.GetComponent<CanvasGroup>().alpha = 1f;
        }
    }
}
