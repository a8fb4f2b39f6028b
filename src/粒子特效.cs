/*
 * Destroys its object time seconds after it starts.
 */
using UnityEngine;

public class 粒子特效 : MonoBehaviour
{
    public float time;
    private void Start()
    {
        Destroy(gameObject, time);
    }
}
