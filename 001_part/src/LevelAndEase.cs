/*
 * Parses a JSON object with a levelEase array of level/ease string pairs using Unity's
 * JsonUtility. If parsing throws, it logs the message and returns null.
 */
using System;
using UnityEngine;

public class LevelAndEase
{
    public LevelEase[] levelEase;

    public static LevelAndEase CreateFromJSON(string jsonString)
    {
        LevelAndEase result = null;
        try
        {
            result = JsonUtility.FromJson<LevelAndEase>(jsonString);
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
public class LevelEase
{
    public string level;
    public string ease;
}
