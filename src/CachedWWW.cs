/*
 * Loads a file from a versioned local cache or downloads it. The cached copy sits in the cache
 * folder under the URL's last path segment, next to a .version text file that holds its integer
 * version. LoadFromCacheOrDownload uses the cached copy when the versions match or the device is
 * offline. After a download finishes, the caller runs WriteToCache to store the bytes and the
 * version for next time.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

public class CachedWWW
{
    private const string VERSION_POSTFIX = ".version";

    public WWW WWW;
    private string sCachePath;
    private int nVersionNum;
    private bool bLoadedFromCache;

    [DllImport("__Internal", EntryPoint = "markFileAsLocalOnly")]
    private static extern void markFileAsLocalOnly(string sFilePath);

    public static CachedWWW LoadFromCacheOrDownload(string inURL, int inVersion, string inCachePath)
    {
        // Example: a URL ending in /pages/book1.unity3d with cache folder C gives C/book1.unity3d
        // and C/book1.unity3d.version.
        string[] kURLParts = inURL.Split('/');
        string sFileName = kURLParts[kURLParts.Length - 1];
        string sFilePath = inCachePath + "/" + sFileName;
        string sVersionPath = sFilePath + VERSION_POSTFIX;

        CachedWWW kCachedWWW = new CachedWWW();
        kCachedWWW.sCachePath = sFilePath;
        kCachedWWW.nVersionNum = inVersion;
        kCachedWWW.bLoadedFromCache = false;

        // Load from the local cache if possible
        if (File.Exists(sFilePath) && File.Exists(sVersionPath))
        {
            // int.Parse throws if the version file does not hold an integer, and nothing here
            // catches it.
            int nCachedVersion = int.Parse(ReadFile(sVersionPath));
            // When offline, any cached version is accepted, even one older or newer than
            // requested, and nVersionNum then records the cached version.
            if (nCachedVersion == inVersion || Application.internetReachability == NetworkReachability.NotReachable)
            {
                kCachedWWW.sCachePath = sFilePath;
                kCachedWWW.nVersionNum = nCachedVersion;
                kCachedWWW.bLoadedFromCache = true;
                kCachedWWW.WWW = new WWW("file://" + sFilePath);
            }
        }

        // otherwise download from the current url
        if (!kCachedWWW.bLoadedFromCache)
        {
            // The random t parameter, from 0 to 99999, makes the request URL differ from call to
            // call.
            kCachedWWW.WWW = new WWW(inURL + "?t=" + UnityEngine.Random.Range(0, 100000));
        }

        return kCachedWWW;
    }

    public void WriteToCache(bool inMarkFileAsLocalOnly)
    {
        // Write to local the cache
        if (!bLoadedFromCache && sCachePath.Length > 0 && WWW.bytes.Length > 0)
        {
            // Only freshly downloaded, non-empty data is written, and setting the flag afterwards
            // makes repeat calls do nothing. The data file is written before its version file.
            WriteFile(sCachePath, WWW.bytes, inMarkFileAsLocalOnly);
            WriteFile(sCachePath + VERSION_POSTFIX, Encoding.UTF8.GetBytes(nVersionNum.ToString()), inMarkFileAsLocalOnly);
            bLoadedFromCache = true;
        }
    }

    public bool GetIsCached()
    {
        return bLoadedFromCache;
    }

    public bool IsFileCached(string url, int version, string cachePath)
    {
        string[] kURLParts = url.Split('/');
        string sFileName = kURLParts[kURLParts.Length - 1];
        string sFilePath = cachePath + "/" + sFileName;
        string sVersionPath = sFilePath + VERSION_POSTFIX;

        if (File.Exists(sFilePath) && File.Exists(sVersionPath))
        {
            int nCachedVersion = int.Parse(ReadFile(sVersionPath));
            return (version == nCachedVersion);
        }

        return false;
    }

    private static void WriteFile(string inFilePath, byte[] inBytes, bool inMarkFileAsLocalOnly)
    {
        File.WriteAllBytes(inFilePath, inBytes);

        // The native hook is called only on IPhonePlayer; on other platforms the flag has no
        // effect.
        if (inMarkFileAsLocalOnly && Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("Marking file as local only: " + inFilePath);
            markFileAsLocalOnly(inFilePath);
        }
    }

    private static string ReadFile(string inFilePath)
    {
        return File.ReadAllText(inFilePath);
    }
}
