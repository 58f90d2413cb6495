/// <summary>
/// Declares two option enums, AxisOptions and JoystickType, each with three values.
/// </summary>
public enum AxisOptions
{
    Both,
    Horizontal,
    Vertical
}

public enum JoystickType
{
    Fixed,
    Floating,
    Dynamic
}
