// Stand-in for the Joystick Pack asset's on-screen stick (not the pack's code): the member the
// scripts read, Horizontal, and the pointer calls the host makes.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public float radius = 1;
    float horizontal;

    /// <summary>The drag's x offset from the stick's centre over its radius, -1 to 1; 0 once released.</summary>
    public float Horizontal => horizontal;

    public void OnDrag(Vector2 pointer) => horizontal = System.Math.Clamp((pointer.x - transform.position.x) / radius, -1, 1);

    public void OnPointerUp() => horizontal = 0;
}
