using UnityEngine;

/// <summary>
/// Every field is plain text; birthday is a string, not a parsed date.
/// </summary>
public class Character
{
    public string name;
    public string blood;
    public string birthday;
    public string sex;
    public string favorite;
    public string personality;
}
