/// <summary>
/// Text animation style choices; None is zero, so it is the default value.
/// </summary>
public enum TextAnimationStyle
{
    None = 0,
    Type = 1,
    Slide_Left = 2,
    Slide_Right = 3,
    Zoom_In = 4,
    Zoom_Out = 5
}
