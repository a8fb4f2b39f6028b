/*
 * Orbits this object around its parent's position about the z axis at rotatespeed degrees per
 * second.
 */
using UnityEngine;

public class 旋转 : MonoBehaviour
{
    public Transform point;
    public float rotatespeed;
    private void FixedUpdate()
    {
        point = transform.parent;
        transform.RotateAround(point.position, Vector3.forward, rotatespeed * Time.deltaTime);
    }
}
