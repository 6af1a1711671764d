/*
 * Models a shop item that any of three characters can buy and then level up to a cap of 200, paid
 * for with hearts. Buy and upgrade costs are doubles, turned into whole-number strings and then
 * into BigInteger to compare against and subtract from the GameManager heart total. Each level
 * multiplies the upgrade cost by 1.2 and adds a per-level generation bonus that itself grows by
 * 1.05. Every buy or level-up is written through SaveData.SaveItem. The static SetData,
 * SetDialogData and UpdateHeartPosition fill the list and dialog prefabs and wire their buttons
 * through UniRx. GetItemIndex maps names to 1-based indices and GetItemNameByIndex maps 0-based
 * indices back to names.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Item
{
	/// <summary>
	/// The level cap, checked by isMaxLevel, LevelUp and the dialog's level-up handler.
	/// </summary>
	private const int lvlMax = 200;
	public const double levelMultiplier = 1.2;
	
	public string itemName;
	public double heartNeededToBuy;
	public int currentLevel;
	public double heartGenRate;

	public double heartGenPerLevel;
	public double heartNeededToUpgrade;
	/// <summary>
	/// Growth factor applied to heartGenPerLevel after each level-up.
	/// </summary>
	public double genRateMultiplier = 1.05;
	
	/// <summary>
	/// Ownership is tracked per character. The active character (1, 2 or 3) picks which flag
	/// BuyItem sets and which album flag AddedToAlbum reads.
	/// </summary>
	public bool boughtByOmochi;
	public bool boughtByPotechi;
	public bool boughtByKana;
	public bool addedToAlbumOmochi;
	public bool addedToAlbumPotechi;
	public bool addedToAlbumKana;
	public bool oldToOmochi;
	public bool oldToPotechi;
	public bool oldToKana;

	private static Dictionary<string, int> hp;

	public Item(string name, double heartNeeded)
	{
		// SaveData.SetGen runs first while ITEM_2_GEN is still 0, so the HeartGen lookups below
		// read initialised values.
		if (SaveData.ITEM_2_GEN == 0)
		{
			SaveData.SetGen();
		}
		itemName = name;
		heartNeededToBuy = heartNeeded;
		heartGenRate = SaveData.HeartGen(name);
		heartGenPerLevel = SaveData.HeartGen(name) * genRateMultiplier;
		currentLevel = 1;
		// The first upgrade costs 1.2 times the buy price, so a 100-heart item costs 120 to reach
		// level 2 and 144 to reach level 3.
		heartNeededToUpgrade = this.heartNeededToBuy * levelMultiplier;
		addedToAlbumOmochi = false;
		addedToAlbumPotechi = false;
		addedToAlbumKana = false;
		boughtByOmochi = false;
		boughtByPotechi = false;
		boughtByKana = false;
		oldToOmochi = false;
		oldToPotechi = false;
		oldToKana = false;
	}

	public bool isBoughtByOmochi()
	{
		return boughtByOmochi;
	}

	public bool isBoughtByPotechi()
	{
		return boughtByPotechi;
	}

	public bool isBoughtByKana()
	{
		return boughtByKana;
	}

	public bool isBought()
	{
		// True if any one character has bought the item, so BuyItem refuses a second purchase by a
		// different character.
		return boughtByOmochi || boughtByPotechi || boughtByKana;
	}

	public bool canBuy()
	{
		System.Numerics.BigInteger currentHeart = GameManager.GetHeartNum();
		if (currentHeart == null)
		{
			currentHeart = new System.Numerics.BigInteger(0);
		}
		// ToString("#") rounds to a whole-number string with no separators, which BigInteger then
		// parses.
		return currentHeart >= new System.Numerics.BigInteger(heartNeededToBuy.ToString("#"));
	}

	public bool isMaxLevel()
	{
		return currentLevel >= lvlMax;
	}

	public bool isEligibleForLevelUp()
	{
		return GameManager.GetHeartNum() >= new System.Numerics.BigInteger(this.heartNeededToUpgrade.ToString("#"));
	}

	/// <summary>
	/// Returns true only when hearts suffice and the level is below 200. The sound effect plays on
	/// eligibility alone, before the level check.
	/// </summary>
	public bool LevelUp()
	{
		if (this.isEligibleForLevelUp())
		{
			SoundController gameSe = GameObject.Find("objSE").GetComponent<SoundController>();
			if (gameSe != null)
			{
				gameSe.LevelUpEffect();
			}
			if (currentLevel < lvlMax)
			{
				GameManager.SubtractHeartNum(new System.Numerics.BigInteger(this.heartNeededToUpgrade.ToString("#")));
				currentLevel++;
				// Worked example: base generation 10 gives heartGenPerLevel 10.5. Reaching level 2
				// raises heartGenRate to 20.5, and the next bonus becomes 11.025.
				this.heartNeededToUpgrade = this.heartNeededToUpgrade * levelMultiplier;
				this.heartGenRate = this.heartGenRate + heartGenPerLevel;
				heartGenPerLevel = heartGenPerLevel * genRateMultiplier;
				// save to file
				SaveData.SaveItem(this.itemName, this);
				Debug.Log("Item leveled up.");
				if (currentLevel == lvlMax)
				{
					// set to inactive on dialog
					GameObject.Find("BuyingSellingDialog").GetComponent<FillItems>().setInactive(GetItemIndex(itemName) - 1);
				}
				return true;
			}
		}
		return false;
	}

	public bool BuyItem()
	{
		if (this.canBuy() && !this.isBought())
		{
			// Hearts are subtracted and the purchase counted before the character switch. For a
			// character id outside 1 to 3, the cost is still paid but no ownership flag is set.
			GameManager.SubtractHeartNum(new System.Numerics.BigInteger(this.heartNeededToBuy.ToString("#")));
			GameManager.totalBoughtItems++;
			switch (GameManager.GetActiveCharacter())
			{
				case 1:
					{
						boughtByOmochi = true;
						break;
					}
				case 2:
					{
						boughtByPotechi = true;
						break;
					}
				case 3:
					{
						boughtByKana = true;
						break;
					}
				default:
					break;
			}
			// save to file
			SaveData.SaveItem(this.itemName, this);
			Debug.Log("Item bought.");
			Firebase.Analytics.FirebaseAnalytics.LogEvent("BUY " + itemName + " COUNT");
			return true;
		}
		return false;
	}

	public bool AddedToAlbum()
	{
		// Any character id other than 1 to 3 falls through and returns false.
		switch (GameManager.GetActiveCharacter())
		{
			case 1:
				{
					return addedToAlbumOmochi;
				}
			case 2:
				{
					return addedToAlbumPotechi;
				}
			case 3:
				{
					return addedToAlbumKana;
				}
		}
		return false;
	}

	public static void SetData(Item item, GameObject tempItem, Sprite i)
	{
		tempItem.transform.Find("Available/ItemBackground/ItemName").GetComponent<Text>().text = item.itemName + "<size=20> レベル " + item.currentLevel + "</size>";
		tempItem.transform.Find("Available/ItemIcon").GetComponent<Image>().sprite = i;

		tempItem.transform.Find("Available/ItemBackground/ItemDescription").GetComponent<Text>().text = SaveData.ItemDescription(item.itemName);
		tempItem.transform.Find("Available/ItemGenRate/ItemGenRateText").GetComponent<Text>().text = string.Empty + ZombieUtils.FormatStringNumber(item.heartGenRate.ToString("#"), ",") + "/ 秒";
		tempItem.transform.Find("Unavailable/ConditionText/ConditionNum").GetComponent<Text>().text = string.Empty + ZombieUtils.FormatStringNumber(item.heartNeededToBuy.ToString("#"), ",");
		string heartNeededToMaxLevel    = item.heartNeededToBuy.ToString("#");
		System.Numerics.BigInteger compareTo = new System.Numerics.BigInteger(heartNeededToMaxLevel);
		// This compares the buy price, not the upgrade price, against current hearts. Once bought,
		// the item always shows as Available.
		if (compareTo > GameManager.GetHeartNum() && !item.isBought())
		{
			tempItem.transform.Find("Unavailable").transform.localScale = new Vector3(1, 1, 1);
			tempItem.transform.Find("Available").transform.localScale = new Vector3(0, 0, 0);
		}
		else
		{
			tempItem.transform.Find("Available").transform.localScale = new Vector3(1, 1, 1);
			tempItem.transform.Find("Unavailable").transform.localScale = new Vector3(0, 0, 0);
			// At level 200 the name, generation text and icon switch to the red MAX styling.
			if(item.isMaxLevel()){
				Debug.Log("Item at max level. Changing UI");
				tempItem.transform.Find("Available/AvailableMaxLvl").transform.localScale = Vector3.one;
				tempItem.transform.Find("Available/ItemBackground/ItemName").GetComponent<Text>().text = item.itemName + "<size=20><color=#ff6161ff> レベル MAX</color></size>";
				tempItem.transform.Find("Available/ItemGenRate/ItemGenRateText").GetComponent<Text>().text = "<color=#ff6161ff>" + ZombieUtils.FormatStringNumber(item.heartGenRate.ToString("#"), ",") + "/ 秒" + "</color>";
				tempItem.transform.Find("Available/ItemGenRate/ItemGenRateImage/ItemGenRateImageMaxLvl").transform.localScale = Vector3.one;
			}
		}
		if (item.isBought())
		{
			tempItem.transform.Find("Available/NewIndicator").transform.localScale = new Vector3(0, 0, 0);
		}
		else
		{
			tempItem.transform.Find("Available/NewIndicator").transform.localScale = new Vector3(1, 1, 1);
		}
	}

	public static void SetDialogData(Item item, GameObject tempItem, Sprite i)
	{
		tempItem.transform.Find("Panel/TopPanel/ItemName").GetComponent<Text>().text = item.itemName;
		tempItem.transform.Find("Panel/TopPanel/ItemImageBackground/ItemImage").GetComponent<Image>().sprite = i;
		tempItem.transform.Find("Panel/TopPanel/ItemLevel").GetComponent<Text>().text = "レベル " + item.currentLevel;
		tempItem.transform.Find("Panel/TopPanel/ItemDescription").GetComponent<Text>().text = SaveData.ItemDescription(item.itemName);
		// Unbought items show 0 current generation, the base rate as next, and the buy price as
		// cost.
		if (!item.isBought())
		{
			tempItem.transform.Find("Panel/MiddlePanel/ItemCurrentHeartGenText").GetComponent<Text>().text = "0/ 秒";
			tempItem.transform.Find("Panel/MiddlePanel/ItemNextHeartGenText").GetComponent<Text>().text = string.Empty + ZombieUtils.FormatStringNumber(item.heartGenRate.ToString("#"), ",") + "/ 秒";
			tempItem.transform.Find("Panel/BottomPanel/ItemHeartNeddedToPurchaseText").GetComponent<Text>().text = string.Empty + ZombieUtils.FormatStringNumber(item.heartNeededToBuy.ToString("#"), ",");
			Button buy = tempItem.transform.Find("Panel/BottomPanel/ButtonPositive").GetComponent<Button>();
			buy.OnClickAsObservable().Subscribe(_ =>
			{
				SoundController gameSe = GameObject.Find("objSE").GetComponent<SoundController>();
				if (gameSe != null)
				{
					gameSe.OtherEffect();
				}
				// After buying, it refreshes item state, destroys the shop dialog, plays the
				// purchase animation for this item's index, and then fires the close button.
				item.BuyItem();
				GameManager.RefreshItemState();
				GameObject.Destroy(GameObject.Find("BuyingSellingDialog"));
				GameObject newAnimation = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/BuyItemAnimation"));
				newAnimation.GetComponent<ItemAnimationManager>().SetTexture(GetItemIndex(item.itemName));
				newAnimation.GetComponent<ItemAnimationManager>().BeginAnimation(GetItemIndex(item.itemName));
				tempItem.transform.Find("Panel/TopPanel/CloseIcon").GetComponent<Button>().onClick.Invoke();
			});
		}
		else
		{
			// Values pass through float and Mathf.Round before formatting, so very large doubles
			// lose precision in the text.
			tempItem.transform.Find("Panel/MiddlePanel/ItemCurrentHeartGenText").GetComponent<Text>().text = string.Empty + ZombieUtils.FormatStringNumber(Mathf.Round((float)item.heartGenRate).ToString("#"), ",") + "/ 秒";
			tempItem.transform.Find("Panel/MiddlePanel/ItemNextHeartGenText").GetComponent<Text>().text = string.Empty + ZombieUtils.FormatStringNumber(Mathf.Round((float)(item.heartGenRate + item.heartGenPerLevel)).ToString("#"), ",") + "/ 秒";
			double fgen = (item.heartGenRate + item.heartGenPerLevel);
			tempItem.transform.Find("Panel/BottomPanel/ItemHeartNeddedToPurchaseText").GetComponent<Text>().text = string.Empty + ZombieUtils.FormatStringNumber(Mathf.Round((float)(item.heartNeededToUpgrade)).ToString("#"), ",");
		}
		if (item.isBought() && item.isEligibleForLevelUp())
		{
			tempItem.transform.Find("Panel/BottomPanel/ButtonPositive").transform.localScale = new Vector3(1, 1, 1);
			Button buy = tempItem.transform.Find("Panel/BottomPanel/ButtonPositive").GetComponent<Button>();
			// This clears earlier click listeners, including the UniRx subscription from the
			// previous call, before subscribing again. SetDialogData calls itself after each
			// level-up, so without this every click would run stacked handlers.
			buy.onClick.RemoveAllListeners();
			buy.OnClickAsObservable().Subscribe(_ =>
			{
				item.LevelUp();
				GameManager.RefreshItemState();
				Debug.Log("Item upgraded");
				// Redraws this same dialog with the new level and costs, then realigns the heart
				// icons to the new text widths.
				SetDialogData(item, tempItem, i);
				UpdateHeartPosition(tempItem);
				// Reaching the cap closes the dialog, because no further upgrade applies.
				if (item.currentLevel == lvlMax)
				{
					tempItem.transform.Find("Panel/TopPanel/CloseIcon").GetComponent<Button>().onClick.Invoke();
				}
			});
			tempItem.transform.Find("Panel/BottomPanel/ButtonNotEnough").transform.localScale = new Vector3(0, 0, 0);
		}
		else if (item.isBought() && !item.isEligibleForLevelUp())
		{
			tempItem.transform.Find("Panel/BottomPanel/ButtonNotEnough").transform.localScale = new Vector3(1, 1, 1);
			tempItem.transform.Find("Panel/BottomPanel/ButtonPositive").transform.localScale = new Vector3(0, 0, 0);
		}
		Button close = tempItem.transform.Find("Panel/TopPanel/CloseIcon").GetComponent<Button>();
		close.OnClickAsObservable().Subscribe(_ =>
		{
			// Closing restores the list scroll position to this item's 0-based slot.
			GameObject.Find("BuyingSellingDialog").GetComponent<FillItems>().setPosition(GetItemIndex(item.itemName) - 1);
		});
	}

	/// <summary>
	/// Puts each heart icon to the left of its number: x = textX − textWidth/2 − iconWidth/4. For
	/// text at x=100 that is 80 wide, with an icon 40 wide, the icon goes to x=50. The icon keeps
	/// the text's y.
	/// </summary>
	public static void UpdateHeartPosition(GameObject tempItem)
	{
		Vector2 currentPosition = new Vector2();
		float preferedWidth = 0, PreferedWidth = 0;
		
		currentPosition = tempItem.transform.Find("Panel/MiddlePanel/ItemCurrentHeartGenText").GetComponent<Text>().transform.localPosition;
		preferedWidth = LayoutUtility.GetPreferredWidth(tempItem.transform.Find("Panel/MiddlePanel/ItemCurrentHeartGenText").GetComponent<RectTransform>());
		
		currentPosition = tempItem.transform.Find("Panel/MiddlePanel/ItemCurrentHeartGenText").GetComponent<Text>().transform.localPosition;
		PreferedWidth = LayoutUtility.GetPreferredWidth(tempItem.transform.Find("Panel/MiddlePanel/HeartIcon").GetComponent<RectTransform>());
		tempItem.transform.Find("Panel/MiddlePanel/HeartIcon").transform.localPosition = new Vector2(currentPosition.x - preferedWidth/2 - (PreferedWidth/4), currentPosition.y);

		currentPosition = tempItem.transform.Find("Panel/MiddlePanel/ItemNextHeartGenText").GetComponent<Text>().transform.localPosition;
		preferedWidth = LayoutUtility.GetPreferredWidth(tempItem.transform.Find("Panel/MiddlePanel/ItemNextHeartGenText").GetComponent<RectTransform>());
		currentPosition = tempItem.transform.Find("Panel/MiddlePanel/ItemNextHeartGenText").GetComponent<Text>().transform.localPosition;
		PreferedWidth = LayoutUtility.GetPreferredWidth(tempItem.transform.Find("Panel/MiddlePanel/HeartIcon2").GetComponent<RectTransform>());
		tempItem.transform.Find("Panel/MiddlePanel/HeartIcon2").transform.localPosition = new Vector2(currentPosition.x - preferedWidth / 2 - (PreferedWidth / 4), currentPosition.y);

		currentPosition = tempItem.transform.Find("Panel/BottomPanel/ItemHeartNeddedToPurchaseText").GetComponent<Text>().transform.localPosition;
		preferedWidth = LayoutUtility.GetPreferredWidth(tempItem.transform.Find("Panel/BottomPanel/ItemHeartNeddedToPurchaseText").GetComponent<RectTransform>());
		currentPosition = tempItem.transform.Find("Panel/BottomPanel/ItemHeartNeddedToPurchaseText").GetComponent<Text>().transform.localPosition;
		PreferedWidth = LayoutUtility.GetPreferredWidth(tempItem.transform.Find("Panel/BottomPanel/HeartIcon5").GetComponent<RectTransform>());
		tempItem.transform.Find("Panel/BottomPanel/HeartIcon5").transform.localPosition = new Vector2(currentPosition.x - preferedWidth/2 - (PreferedWidth / 4), currentPosition.y);
	}
	
	public bool IsOld()
	{
		return oldToOmochi || oldToPotechi || oldToKana;
	}

	/// <summary>
	/// Returns a 1-based index for the ten known names. Any other name returns 1, the same as the
	/// first item.
	/// </summary>
	public static int GetItemIndex(string itemName)
	{
		switch (itemName)
		{
			case "クッション":
				{
					return 1;
				}
			case "スピーカー":
				{
					return 2;
				}
			case "ぬいぐるみ":
				{
					return 3;
				}
			case "ロデオマシーン":
				{
					return 4;
				}
			case "スタンドミラー":
				{
					return 5;
				}
			case "れいぞうこ":
				{
					return 6;
				}
			case "ゲーム機":
				{
					return 7;
				}
			case "ベッド":
				{
					return 8;
				}
			case "こたつ":
				{
					return 9;
				}
			case "ロボット掃除機":
				{
					return 10;
				}
		}
		return 1;
	}

	/// <summary>
	/// Takes a 0-based index, so 0 gives the first item and 9 the tenth. Out-of-range input returns
	/// an empty string.
	/// </summary>
	public static string GetItemNameByIndex(int i)
	{
		switch (i+1)
		{
			case 1:
				{
					return "クッション";
				}
			case 2:
				{
					return "スピーカー";
				}
			case 3:
				{
					return "ぬいぐるみ";
				}
			case 4:
				{
					return "ロデオマシーン";
				}
			case 5:
				{
					return "スタンドミラー";
				}
			case 6:
				{
					return "れいぞうこ";
				}
			case 7:
				{
					return "ゲーム機";
				}
			case 8:
				{
					return "ベッド";
				}
			case 9:
				{
					return "こたつ";
				}
			case 10:
				{
					return "ロボット掃除機";
				}
		}
		return string.Empty;
	}
}
