/*
 * Button sound choices, numbered from None at zero.
 */
using UnityEngine;

public enum eButtonSound
{
    None = 0,
    Click = 1,
    ClickForward = 2,
    ClickBack = 3,
    ClickAction = 4,

    /// <summary>
    /// Implicitly 5, one past ClickAction.
    /// </summary>
    MAX
}
