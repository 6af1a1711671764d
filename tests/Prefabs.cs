// Builders for the prefab and scene shapes that several jobs' tests share: objects along slash
// paths, a dialog closed through DismissCanvas, the tutorial's message box, the photo dialog, the
// furniture shop's prefabs, and the pet standing by the cushion it plays with.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Prefabs
{
	// Makes the objects along a slash path under root (reusing those there) and gives the last.
	public static Transform At (Transform root, string path)
	{
		foreach (string part in path.Split ('/')) root = (root == null ? null : root.Find (part)) ?? Scenes.Obj (part, root).transform;
		return root;
	}

	public static T At<T> (Transform root, string path) where T : Component
	{
		Transform t = At (root, path);
		return t.GetComponent<T> () ?? t.gameObject.AddComponent<T> ();
	}

	public static Button ButtonAt (Transform root, string path, UnityAction call = null)
	{
		At<Image> (root, path);
		Button b = At<Button> (root, path);
		if (call != null) Host.Wire (b, call);
		return b;
	}

	public static void Texts (Transform root, params string[] paths) { foreach (string p in paths) At<Text> (root, p); }
	public static void Images (Transform root, params string[] paths) { foreach (string p in paths) At<Image> (root, p); }

	// A dialog with its texts and images, and a close button wired to DismissCanvas.Dismiss (name).
	public static GameObject Dialog (string name, string close, string[] texts, params string[] images)
	{
		Transform d = Scenes.Obj (name).transform;
		Texts (d, texts);
		Images (d, images);
		DismissCanvas dismiss = d.gameObject.AddComponent<DismissCanvas> ();
		ButtonAt (d, close, () => dismiss.Dismiss (name));
		return d.gameObject;
	}

	// The box the tutorial's messages are typed into: its text and its button.
	public static GameObject MessageBox (string name)
	{
		GameObject box = Scenes.Ui<Image> (name).gameObject;
		Scenes.Text ("TutorialBottomText", box.transform);
		Scenes.Button ("TutorialBottomButton", box.transform);
		return box;
	}

	// A photo with its number and description, as the album and the camera show it.
	public static GameObject PhotoDialog (string name)
	{
		return Dialog (name, "CloseButton", new[] { "ItemAddedPanel/ItemNo", "ItemAddedPanel/ItemDescription" }, "ItemAddedPanel/AlbumImage");
	}

	// The furniture shop: its list and row, the buy and upgrade dialogs, the flight into the room
	// and the success dialog; art holds the ten items' pictures.
	public static void Shop (Sprite[] art)
	{
		GameObject row = Host.RegisterPrefab ("Prefabs/ItemEntry", () => {
			Transform r = ButtonAt (null, "ItemEntry").transform;
			Texts (r, "Available/ItemBackground/ItemName", "Available/ItemBackground/ItemDescription", "Available/ItemGenRate/ItemGenRateText", "Unavailable/ConditionText/ConditionNum");
			Images (r, "Available/ItemIcon", "Available/NewIndicator", "Available/AvailableMaxLvl", "Available/ItemGenRate/ItemGenRateImage/ItemGenRateImageMaxLvl");
			At (r, "Available/AvailableMaxLvl").localScale = At (r, "Available/ItemGenRate/ItemGenRateImage/ItemGenRateImageMaxLvl").localScale = Vector3.zero;
			InitPosition align = r.gameObject.AddComponent<InitPosition> ();
			align.text = At (r, "Available/ItemGenRate/ItemGenRateText").gameObject;
			align.heart = At (r, "Available/ItemGenRate/ItemGenRateImage").gameObject;
			return r.gameObject;
		});
		Host.RegisterPrefab ("Prefabs/BuyingSellingDialog", () => {
			FillItems fill = Scenes.Obj ("BuyingSellingDialog").AddComponent<FillItems> ();
			fill.ItemEntryPrefab = row;
			At<ScrollRect> (fill.transform, "ScrollRect");
			fill.Container = At (fill.transform, "ScrollRect/Content").gameObject;
			At<Image> (fill.transform, "Arrow17");
			for (int n = 0; n < 10; n++) typeof (FillItems).GetField ("i" + (n + 1)).SetValue (fill, art[n]);
			return fill.gameObject;
		});
		foreach (string name in new[] { "BuyItemDialog", "UpgradeItemDialog" })
			Host.RegisterPrefab ("Prefabs/" + name, () => {
				Transform d = Dialog (name, "Panel/TopPanel/CloseIcon", new[] { "Panel/TopPanel/ItemName", "Panel/TopPanel/ItemLevel", "Panel/TopPanel/ItemDescription", "Panel/MiddlePanel/ItemCurrentHeartGenText", "Panel/MiddlePanel/ItemNextHeartGenText", "Panel/BottomPanel/ItemHeartNeddedToPurchaseText" },
					"Panel/TopPanel/ItemImageBackground/ItemImage", "Panel/MiddlePanel/HeartIcon", "Panel/MiddlePanel/HeartIcon2", "Panel/BottomPanel/HeartIcon5", "Panel/BottomPanel/ButtonNotEnough", "Arrow18").transform;
				ButtonAt (d, "Panel/BottomPanel/ButtonPositive");
				BuyItemPositioning place = d.gameObject.AddComponent<BuyItemPositioning> ();
				place.text1 = At (d, "Panel/MiddlePanel/ItemCurrentHeartGenText").gameObject;
				place.heart1 = At (d, "Panel/MiddlePanel/HeartIcon").gameObject;
				place.text2 = At (d, "Panel/MiddlePanel/ItemNextHeartGenText").gameObject;
				place.heart2 = At (d, "Panel/MiddlePanel/HeartIcon2").gameObject;
				place.text3 = At (d, "Panel/BottomPanel/ItemHeartNeddedToPurchaseText").gameObject;
				place.heart3 = At (d, "Panel/BottomPanel/HeartIcon5").gameObject;
				return d.gameObject;
			});
		Host.RegisterPrefab ("Prefabs/BuyItemAnimation", () => {
			ItemAnimationManager fly = Scenes.Ui<Image> ("BuyItemAnimation").gameObject.AddComponent<ItemAnimationManager> ();
			fly.animationSprites = fly.displaySprites = art;
			fly.p1 = new Vector3 (0f, -500f, 0f);
			return fly.gameObject;
		});
		Host.RegisterPrefab ("Prefabs/BuySuccessDialog", () => Dialog ("BuySuccessDialog", "CloseButton", new[] { "BuyUpgradeItemPanel/ItemName", "BuyUpgradeItemPanel/ItemDescription" }, "BuyUpgradeItemPanel/ItemImage"));
	}

	// In the home scene: the pet with its walking frames, a path of one point where it stands, and
	// the cushion there with its play frames.
	public static CharacterMoving PetByTheCushion ()
	{
		Transform room = GameObject.Find ("Background").transform;
		GameObject pet = GameObject.Find (Constants.CHARACTER_OBJECT);
		pet.AddComponent<Rigidbody2D> ();
		CharacterMoving moving = pet.AddComponent<CharacterMoving> ();
		moving.c1 = Host.Sprite ("Omochi");
		moving.anim1L = moving.anim1R = moving.anim2L = moving.anim2R = moving.anim3L = moving.anim3R = new[] { Host.Sprite ("Walk") };
		Vector3 spot = pet.transform.localPosition;
		Scenes.Obj ("Point", Scenes.Obj ("MovingPath", room).transform).transform.localPosition = spot;
		Image pillow = GameObject.Find ("Pillow").GetComponent<Image> ();
		pillow.transform.localPosition = spot;
		pillow.sprite = Host.Sprite ("Pillow");
		pillow.GetComponent<AnimationSprites> ().animArray1 = new[] { Host.Sprite ("Play") };
		Scenes.Ui<Image> ("anim1Pillow", room);
		return moving;
	}
}
