using UnityEngine;

public class ZombieUtils
{
	public ZombieUtils()
	{
	}

	/// <summary>
	/// Inserts a comma before each group of three digits counted from the right, so "1234567"
	/// becomes "1,234,567". An empty input, which ToString("#") gives for 0, returns "0".
	/// </summary>
	public static string FormatStringNumber(string firstPart, string v)
	{
		string heartToShop = string.Empty;
		int j = firstPart.Length - 1;
		int seperator = 0;
		while (j >= 0)
		{
			heartToShop = firstPart[j] + heartToShop;
			if (seperator >= 2 && j > 0)
			{
				heartToShop = "," + heartToShop;
				seperator = -1;
			}
			j -= 1;
			seperator++;
		}
		if (heartToShop.Length > 0)
		{
			return heartToShop;
		}
		else
		{
			return "0";
		}
	}
}
