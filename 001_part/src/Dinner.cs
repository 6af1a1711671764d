/*
 * Holds one dinner's unlock state and draws it into a list entry. A dinner unlocks once the global
 * tap count reaches its tap threshold. BuyDinner marks it bought, saves it and logs an analytics
 * event. The static SetData fills a UI prefab and hides parts of it by scaling them to zero. Which
 * parts it hides depends on whether the dinner is bought, unlocked or still locked.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Dinner
{
	string dinnerName;
	public double tapNeeded;
	public double heartGeneratedPerTap;
    public bool bought;

	public Dinner(string name, double tap, double heartGenerated)
	{
		dinnerName = name;
		tapNeeded = tap;
		heartGeneratedPerTap = heartGenerated;
		bought = false;
	}

	public bool isBought()
	{
		return bought;
	}

	public bool canBuy()
	{
		// Unlock depends only on GameManager.totalTapNum, so a threshold of 0 is met from the
		// start.
		return GameManager.totalTapNum >= tapNeeded;
	}

	public void BuyDinner()
	{
		// The counter is raised and the flag set before saving, so the saved copy already shows
		// the dinner as bought.
		GameManager.totalUnlockedDinner++;
		bought = true;
		
		// Save dinner
		SaveData.SaveDinner(dinnerName, this);
		Firebase.Analytics.FirebaseAnalytics.LogEvent("BUY " + dinnerName + " COUNT");
	}

	public static void SetData(Dinner item, GameObject tempItem, Sprite d)
	{
		string dinnerDes = string.Empty;
		// Spaces are stripped, then each remaining character is followed by a size-1 rich-text
		// space, so "ab" becomes "a<size=1> </size>b<size=1> </size>".
		string descriptionTxt = SaveData.DinnerDescription(item.dinnerName).Replace(" ", string.Empty);
		for (int i = 0; i < descriptionTxt.Length; i++)
		{
			dinnerDes = dinnerDes + descriptionTxt[i] + "<size=1> </size>";
		}
		tempItem.transform.Find("Available/ItemInformation/ItemName").GetComponent<Text>().text = item.dinnerName;
		tempItem.transform.Find("Available/ItemInformation/ItemDescription").GetComponent<Text>().text = string.Empty + dinnerDes;
		tempItem.transform.Find("Available/ItemIcon").GetComponent<Image>().sprite = d;
		tempItem.transform.Find("Available/ItemInformation/ItemGenRate/ItemGenRateText").GetComponent<Text>().text = string.Empty + ZombieUtils.FormatStringNumber(item.heartGeneratedPerTap.ToString("#"), ",");		
		
		tempItem.transform.Find("Unavailable/ItemInformation/UnlockCondition").GetComponent<Text>().text = "開放条件 ： <color=#FF9C39FF>タップ" + item.tapNeeded + "回</color>";
		tempItem.transform.Find("Unavailable/ItemInformation/ItemGenRate/ItemGenRateText").GetComponent<Text>().text = string.Empty + ZombieUtils.FormatStringNumber(item.heartGeneratedPerTap.ToString("#"), ",");

		
		
		// Three cases: bought hides Unavailable and NewIndicator, affordable but unbought hides
		// PurchasedIndicator and Unavailable, and locked hides Available. Nothing is scaled back
		// to one here, so the prefab must start with every part visible.
		if (item.bought)
		{
			tempItem.transform.Find("Unavailable").transform.localScale = new Vector3(0, 0, 0);
			tempItem.transform.Find("Available/NewIndicator").transform.localScale = new Vector3(0, 0, 0);
		}
		else if (!item.isBought() && item.canBuy())
		{
			tempItem.transform.Find("Available/PurchasedIndicator").transform.localScale = new Vector3(0, 0, 0);
			tempItem.transform.Find("Unavailable").transform.localScale = new Vector3(0, 0, 0);
		}
		else if (!item.isBought() && !item.canBuy())
		{
			tempItem.transform.Find("Available").transform.localScale = new Vector3(0, 0, 0);
		}
	}
}
