/*
 * Exposes a static call taking message, button text, time and badge number.
 */
using UnityEngine;

public class LocalPushPlugin
{
    public static void ScheduleNotification(string sMessage, string sButton, float fTime, int nBadgeNum)
    {
    }
}
