/*
 * Each frame places this object 5 units above the player at z -10.
 */
using UnityEngine;

public class transform : MonoBehaviour
{
    public Transform player;
    void Update()
    {
        transform.position = new Vector3(player.position.x, player.position.y + 5f, -10f);
    }
}
