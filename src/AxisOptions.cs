/// <summary>
/// Lists the three axis choices; Both is zero, so it is the default.
/// </summary>
public enum AxisOptions
{
    Both = 0,
    Horizontal = 1,
    Vertical = 2
}
