/*
 * Turns a JSON string into an array of Conversation entries with JsonUtility. Malformed JSON is
 * logged and produces null, so callers must check the result.
 */
using System;
using UnityEngine;

/// <summary>
/// 会話データ
/// </summary>
public class ConversationList
{

	public Conversation[] conversation;

	/// <summary>
	/// JSON文字列からの変換
	/// </summary>
	/// <param name="jsonString">JSON文字列</param>
	/// <returns>ConversationList</returns>
	public static ConversationList CreateFromJSON(string jsonString) {
		ConversationList dtmp = null;
		try {
			dtmp = JsonUtility.FromJson<ConversationList>(jsonString);
		}
		catch (Exception e) {
			Debug.Log(e.Message);
			return null;
		}

		return dtmp;
	}
}
