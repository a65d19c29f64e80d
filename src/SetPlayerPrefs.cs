/*
 * Writes the int pairs and then the string pairs set in the inspector into PlayerPrefs at Start,
 * overwriting stored values. A key repeated within a list keeps its last value.
 */
using UnityEngine;
using System;

public class SetPlayerPrefs : MonoBehaviour
{
    [Serializable]
    public class IntPairs
    {
        public string   Key;
        public int      Value;
    }

    [Serializable]
    public class StringPairs
    {
        public string   Key;
        public string   Value;
    }

    public IntPairs[] IntKeyValues;
    public StringPairs[] StringKeyValues;

    void Start ()
    {
        for (int i = 0; i < IntKeyValues.Length; ++i)
        {
            PlayerPrefs.SetInt(IntKeyValues[i].Key, IntKeyValues[i].Value);
        }

        for (int i = 0; i < StringKeyValues.Length; ++i)
        {
            PlayerPrefs.SetString(StringKeyValues[i].Key, StringKeyValues[i].Value);
        }
    }
}
