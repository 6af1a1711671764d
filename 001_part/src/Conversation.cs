/*
 * Holds five public string fields in a serializable plain data class.
 */
using System;
using UnityEngine;

[Serializable]
public class Conversation {
    public string c1;
    public string c2;
    public string c3;
    public string c4;
    public string c5;
}
