/*
 * Reads and writes objects as binary files under Application.persistentDataPath using
 * BinaryFormatter. Load returns null if the file can't be read or deserialised, or if the stored
 * object isn't a T. Save lets file and serialisation exceptions reach the caller.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class ZombieSerializer
{
	public ZombieSerializer()
	{
	}

	public static T Load<T>(string filename) where T : class
	{
		string path = Application.persistentDataPath + "/" + filename;
		try
		{
			using (Stream stream = File.OpenRead(path))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				return formatter.Deserialize(stream) as T;
			}
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);

		}
		return null;
	}

	public static void Save<T>(string filename, T data) where T : class
	{
		string path = Application.persistentDataPath + "/" + filename;
		using (Stream stream = File.OpenWrite(path))
		{
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Serialize(stream, data);
		}
	}
}
