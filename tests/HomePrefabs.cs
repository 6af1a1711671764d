// The home's part for the home and dialog tests: saved play, the status and setting buttons with
// the calls the scene wires on them, and the dialog prefabs they open.
using System;
using UnityEngine;
using UnityEngine.UI;

static class HomePrefabs
{
	// A character already greeted, back after `away` seconds, with the items at these indexes bought.
	public static void Play (int character, double away = 0, params int[] items)
	{
		// Sets the active character before any save calls below, and the greeting flag cleared
		// here marks the character as already greeted.
		GameManager.SetActiveCharacter (character);
		SaveData.setNewCharacter (false);
		// The last-play time is written only for a positive away, backdated by that many seconds.
		if (away > 0) TimeUtil.SaveLastTimePlaying (DateTime.Now.AddSeconds (-away));
		foreach (int i in items) {
			Item item = SaveData.LoadItem (Item.GetItemNameByIndex (i));
			// Only boughtByKana is set here, so these purchases count for whichever character
			// reads that flag.
			item.boughtByKana = true;
			SaveData.SaveItem (item.itemName, item);
		}
	}

	/// <summary>
	/// Marks the first n of the five dinners as bought and clears the rest, so 0 clears them all
	/// and 5 or more buys them all; RefreshDinnerState then makes GameManager read the new state.
	/// </summary>
	public static void BuyDinners (int n)
	{
		for (int i = 0; i < 5; i++) {
			Dinner d = SaveData.LoadDinner (FillDinner.GetDinnerNameByIndex (i));
			d.bought = i < n;
			SaveData.SaveDinner (FillDinner.GetDinnerNameByIndex (i), d);
		}
		GameManager.RefreshDinnerState ();
	}

	public static void Register ()
	{
		// The hook adds StatusButton and SettingButton to the scene's buttons and wires their
		// click handlers through Host.Wire.
		Scenes.ExtendHome = () => {
			GameObject status = GameObject.Find ("StatusButton"), setting = GameObject.Find ("SettingButton");
			Host.Wire (status.GetComponent<Button> (), status.AddComponent<StatusButton> ().ClickStatusButton);
			Host.Wire (setting.GetComponent<Button> (), setting.AddComponent<SettingButton> ().ClickSettingButton);
		};
		Host.RegisterPrefab ("Prefabs/StatusDialog", () => {
			GameObject d = Scenes.Ui<Image> ("StatusDialog").gameObject;
			Scenes.Ui<ScrollRect> (Constants.DIALOG_SCROLL_RECT, d.transform);
			Scenes.Ui<Image> (Constants.DIALOG_ZOMBIE, d.transform);
			var s = d.AddComponent<InitStatusDialog> ();
			// Reflection fills every public Text field of InitStatusDialog with a text named after
			// the field plus "Text", so a Text field added later is covered with no change here.
			foreach (var f in typeof (InitStatusDialog).GetFields ())
				if (f.FieldType == typeof (Text)) f.SetValue (s, Scenes.Text (f.Name + "Text", d.transform));
			var dismiss = d.AddComponent<DismissCanvas> ();
			Scenes.Button ("StatusClose", d.transform, () => dismiss.Dismiss ("StatusDialog"));
			return d;
		});
		Host.RegisterPrefab ("Prefabs/SettingDialog", () => {
			Transform d = Scenes.Ui<Image> ("SettingDialog").transform;
			foreach (string panel in new[] { "BreakupPanel", "ChangeNamePanel", "EvaluateApp" }) Scenes.Ui<Image> (panel, d);
			Transform bgm = Scenes.Ui<Image> ("BGMSE", d).transform, icons = Scenes.Ui<Image> ("Image", bgm).transform;
			Scenes.Ui<Image> ("ToggleIconOn", icons);
			Scenes.Ui<Image> ("ToggleIconOff", icons);
			Scenes.Text ("Status", bgm);
			return d.gameObject.AddComponent<SettingControl> ().gameObject;
		});
		Host.RegisterPrefab ("Prefabs/ChangeNameDialog", () => {
			GameObject d = Scenes.Obj ("ChangeNameDialog");
			Transform p = Scenes.Ui<Image> ("Panel", d.transform).transform;
			Scenes.Button ("ChangeNameButton", p);
			Scenes.Text ("CurrentName", p);
			Scenes.Ui<InputField> ("NameInputField", p);
			d.AddComponent<ChangeNameControl> ();
			return d;
		});
		Host.RegisterPrefab ("Prefabs/BreakupDialog", () => Breakup<BreakUpControl> ("BreakupDialog"));
	}

	// The break-up dialog: an option panel (keep, discard) and a confirm panel (cancel, break up).
	public static GameObject Breakup<T> (string name) where T : MonoBehaviour
	{
		GameObject d = Scenes.Ui<Image> (name).gameObject;
		Transform t = d.transform;
		// dynamic lets one builder set these fields on any component type; a T without one of them
		// fails at run time with a binder exception.
		dynamic c = d.AddComponent<T> ();
		c.optionPanel = Scenes.Obj ("OptionPanel", t);
		c.confirmPanel = Scenes.Obj ("ConfirmPanel", t);
		Scenes.Ui<Image> ("BreakupScreenPanel", t);
		c.character1 = Scenes.Ui<Image> ("Character1", t).gameObject;
		c.character2 = Scenes.Ui<Image> ("Character2", t).gameObject;
		c.character3 = Scenes.Ui<Image> ("Character3", t).gameObject;
		c.close = Scenes.Button ("BreakupClose", t);
		// Keep and discard sit under the option panel, cancel and break up under the confirm
		// panel, so each panel's buttons show and hide with it.
		c.keepFurniture = Scenes.Button ("KeepButton", c.optionPanel.transform);
		c.discardFurniture = Scenes.Button ("DiscardButton", c.optionPanel.transform);
		c.cancel = Scenes.Button ("CancelButton", c.confirmPanel.transform);
		c.breakUp = Scenes.Button ("BreakupButton", c.confirmPanel.transform);
		return d;
	}
}
