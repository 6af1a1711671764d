/*
 * Parses JSON into level entries holding addiction and hobby values as strings. JsonUtility fills
 * the addicHobby array only because the entry type is [Serializable]. A parse failure is logged
 * and yields null.
 */
using System;
using UnityEngine;

/// <summary>
/// 依存症・趣味クラス
/// </summary>
public class AddictionAndHobby {
    public AddictionHobbyDescription[] addicHobby;
    public static AddictionAndHobby CreateFromJSON(string jsonString) {
        AddictionAndHobby dtmp = null;
        try {
            dtmp = JsonUtility.FromJson<AddictionAndHobby>(jsonString);
        }
        catch (Exception e) {
            Debug.Log(e.Message);
            return null;
        }
        return dtmp;
    }
}

[Serializable]
public class AddictionHobbyDescription {
    //レベル
    public string level;
    //依存度
    public string addiction;
    //熱中度
    public string hobby;
}
