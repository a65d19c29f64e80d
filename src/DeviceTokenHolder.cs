/*
 * Holds a push token delivered through ListenForToken. Once the token is non-empty and the network
 * is reachable, it posts the token to the server with the device's unique identifier, a fixed
 * platform and a fixed access level. Update polls every frame, so the post waits until both
 * conditions hold. SendToken then destroys the component, so the post happens once. The GameObject
 * survives scene loads, so a token that arrives after a scene change is still sent.
 */
using UnityEngine;

public class DeviceTokenHolder : MonoBehaviour
{
    private string sToken = string.Empty;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ListenForToken(string sToken)
    {
        this.sToken = sToken;
        Debug.Log("!!!!! GOT TOKEN !!!!! : " + sToken);
    }

    public void Update()
    {
        // Both checks repeat every frame, and nothing is sent or queued until a token has arrived
        // and some network is reachable.
        if (sToken.Length == 0 || Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        SendToken(sToken, GetUUID(), GetPlatform(), GetLockedAccess());
    }

    public void SendToken(string sToken, string sDeviceID, string sPlatform, string sLockAccess)
    {
        Debug.Log("Sending token to server: " + sToken);

        HttpRequest request = HttpRequest.Create("http://notify.example/api/AddToken.php");
        request.data.Add("DeviceToken", sToken);
        request.data.Add("DeviceID", sDeviceID);
        request.data.Add("Platform", sPlatform);
        request.data.Add("LockAccess", sLockAccess);
        request.Send();
        // Removes only this component, which stops Update from sending again; the GameObject
        // itself stays alive.
        Destroy(this);
    }

    private string GetLockedAccess()
    {
        return "lite";
    }


    public static string GetUUID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public string GetPlatform()
    {
        return "ANDROID";
    }

    private static string GetUniqueMacAddress()
    {
        string sMacAddress = string.Empty;

        System.Net.NetworkInformation.NetworkInterface[] aNetWorkInterfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
        string[] sMacAddresses = new string[aNetWorkInterfaces.Length];

        int nMaxDifferenceIndex = -1;

        for (int i = 0; i < aNetWorkInterfaces.Length; i++)
        {
            string sMac = aNetWorkInterfaces[i].GetPhysicalAddress().ToString();

            sMacAddresses[i] = sMac;

            int nNumDifferences = 0;
            for (int j = 1; j < sMac.Length; j++)
            {
                if (sMac[j] != sMac[j - 1])
                {
                    nNumDifferences++;
                }
            }

            if (nNumDifferences > nMaxDifferenceIndex)
            {
                nMaxDifferenceIndex = nNumDifferences;
                sMacAddress = sMac;
            }
        }

        if (sMacAddress.Length == 0 || nMaxDifferenceIndex < 3)
        {
            sMacAddress = "Rand" + UnityEngine.Random.Range(10000000, 99999999).ToString();
        }

        return sMacAddress;
    }
}
