/*
 * firecontrol spawns the fire prefab at this object's position, unrotated.
 */
using UnityEngine;

public class 火球控制 : MonoBehaviour
{
    public GameObject fire;
   public void firecontrol()
    {
        Instantiate(fire, transform.position, Quaternion.identity);
    }
}
