/*
 * Parses a JSON object with a tapTrustworthy array using Unity's JsonUtility. Each entry holds
 * min, max, percent and trustworthy as strings, left for callers to convert. If parsing throws, it
 * logs the message and returns null.
 */
using System;
using UnityEngine;

public class TapAndTrustworthy
{
    public TapTrustworthy[] tapTrustworthy;

    public static TapAndTrustworthy CreateFromJSON(string jsonString)
    {
        TapAndTrustworthy result = null;
        try
        {
            result = JsonUtility.FromJson<TapAndTrustworthy>(jsonString);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return null;
        }
        return result;
    }
}

[Serializable]
public class TapTrustworthy
{
    public string min;
    public string max;
    public string percent;
    public string trustworthy;
}
