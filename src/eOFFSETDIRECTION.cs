/// <summary>
/// Offset direction: NONE is zero, and the four sides are numbered 1 to 4.
/// </summary>
public enum eOFFSETDIRECTION
{
    NONE = 0,
    TOP = 1,
    LEFT = 2,
    BOTTOM = 3,
    RIGHT = 4
}
