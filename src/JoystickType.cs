/// <summary>
/// Three joystick modes; Fixed is zero, so it is the default value.
/// </summary>
public enum JoystickType
{
    Fixed = 0,
    Floating = 1,
    Dynamic = 2
}
