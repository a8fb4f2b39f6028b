/*
 * Each frame finds Doge by name and copies its position exactly.
 */
using UnityEngine;

public class 完全跟随 : MonoBehaviour
{
    public Transform player;
   
    void Update()
    {
        player =GameObject.Find("Doge").transform;
        transform.position = player.position;
    }
}
