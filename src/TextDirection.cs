/// <summary>
/// Direction values with explicit numbers; none is zero, so the enum's default matches no member.
/// </summary>
public enum TextDirection
{
    left = -2,
    Out = -1,
    In = 1,
    right = 5
}
