using UnityEngine;

/// <summary>
/// Every field is plain text; birthday is a string, not a parsed date.
/// </summary>
public class Character
{
    /// <summary>
    /// The "no character chosen" value; characters are numbered 1, 2 and 3.
    /// </summary>
    public const int None = 0;

    public string name;
    public string blood;
    public string birthday;
    public string sex;
    public string favorite;
    public string personality;
}
