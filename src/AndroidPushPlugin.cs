/*
 * Starts Android push registration by passing the current Unity activity and the class's email
 * constant to a static Java registration method. Register is static and needs no instance, and the
 * component removes itself in Start.
 */
using UnityEngine;

public class AndroidPushPlugin : MonoBehaviour
{
    private const string sRegID     = "";
    private const string sTokenPHPURL = "";
    private const string sEmail = "push-notifications@mail.example";

    // Use this for initialization
    void Start ()
    {
        Destroy (gameObject.GetComponent<AndroidPushPlugin> ());
    }

    public static void Register ()
    {
	    using( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
	    {
		    using( var activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		    {
			    AndroidJavaClass cls = new AndroidJavaClass("com.aldaza.Register.C2DMClientActivity");
			    cls.CallStatic("DoTheRegisterThang", activity, sEmail);
		    }
	    }
    }
}
