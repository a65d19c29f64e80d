/*
 * Plays interface sounds through one lazily created GameObject that survives scene loads and
 * carries a single AudioSource. Clips are loaded from Resources on first use, using the path and
 * volume in SoundAssets. They are cached in a list indexed by the eSound value.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Description: The class is responsible for playing sounds. There should only be one sound class running at the time.
/// </summary>
public class Sound
{
    public static GameObject mInstance = null;	// Singleton Instance.

    private static AudioSource mInstanceAudioSource;
    /// <summary>
    /// Holds one slot per eSound value, filled lazily. A slot stays null if loading fails, so the
    /// load is tried again on the next request for that sound.
    /// </summary>
    private static List<AudioClip> mInstanceSoundClips;


    public static void PlaySound(eSound inSound)
    {
        SetupAndPlaySound(inSound, false);
    }

    public static void PlayOneShot(eSound inSound)
    {
        SetupAndPlaySound(inSound, true);
    }

    private static void SetupAndPlaySound(eSound inSound, bool inOneShot)
    {
        if (mInstance == null)
        {
            CreateInstance();
        }


        int nID = (int)inSound;
        if (mInstanceSoundClips[nID] == null)
        {
            string sPath = SoundAssets.AssetNames[inSound].sAssetPath;
            // eSound.None has an empty path, so it never loads and playing it does nothing.
            if (sPath.Length > 0)
            {
                mInstanceSoundClips[nID] = (AudioClip)Resources.Load(sPath);
            }
        }


        if (mInstanceSoundClips[nID] != null)
        {
            // A one-shot overlaps whatever is already playing. The other branch replaces the
            // source's clip and restarts it, which cuts off the previous non-one-shot sound.
            if (inOneShot)
            {
                mInstanceAudioSource.PlayOneShot(mInstanceSoundClips[nID], SoundAssets.AssetNames[inSound].fVolume);
            }
            else
            {
                mInstanceAudioSource.clip = mInstanceSoundClips[nID];
                mInstanceAudioSource.volume = SoundAssets.AssetNames[inSound].fVolume;
                mInstanceAudioSource.Play();
            }
        }
    }


    private static void CreateInstance()
    {
        mInstance = new GameObject("_Sounds");
        mInstanceAudioSource = mInstance.AddComponent<AudioSource>();
        mInstanceSoundClips = new List<AudioClip>(new AudioClip[System.Enum.GetValues(typeof(eSound)).Length]);
        GameObject.DontDestroyOnLoad(mInstance);
    }
}
