// The parts of the home scene and the prefabs that the first-run tutorial and the greeting look up
// by name, built as the scene or prefab would hold them (the minimum each step reads).
using UnityEngine;
using UnityEngine.UI;

static class TutorialPrefabs
{
	static Sprite art;

	// The object at path under root (made when missing), with a T on it.
	static T At<T> (Transform root, string path) where T : Component
	{
		Transform t = root;
		foreach (string n in path.Split ('/')) t = t.Find (n) ?? Scenes.Obj (n, t).transform;
		return t.GetComponent<T> () ?? t.gameObject.AddComponent<T> ();
	}

	static GameObject Fill (GameObject root, string[] texts, params string[] images)
	{
		foreach (string p in texts) At<Text> (root.transform, p);
		foreach (string p in images) At<Image> (root.transform, p);
		return root;
	}

	// A dialog with its texts and images, and a close button wired to DismissCanvas.Dismiss (name).
	static GameObject Dialog (string name, string close, string[] texts, params string[] images)
	{
		GameObject d = Fill (Scenes.Obj (name), texts, images);
		d.AddComponent<DismissCanvas> ();
		Host.Wire (At<Button> (d.transform, close), () => GameObject.Find (name).GetComponent<DismissCanvas> ().Dismiss (name));
		return d;
	}

	public static void Register ()
	{
		art = Host.Sprite ("Art");
		Host.RegisterPrefab ("Prefabs/TutorialBottom", () => {
			GameObject box = Fill (Scenes.Obj ("TutorialBottom"), new[] { "TutorialBottomText" });
			Scenes.Button ("TutorialBottomButton", box.transform);
			return box;
		});
		Host.RegisterPrefab ("Prefabs/TutorialArrow", () => {
			TutorialArrow a = Scenes.Ui<Image> ("TutorialArrow").gameObject.AddComponent<TutorialArrow> ();
			a.up = art;
			a.down = Host.Sprite ("Down");
			return a.gameObject;
		});
		Host.RegisterPrefab ("Prefabs/InputNameDialog", () => {
			GameObject d = Scenes.Obj ("InputNameDialog");
			Scenes.Ui<InputField> ("NameInputField", d.transform);
			Scenes.Button ("ChangeNameButton", d.transform);
			d.AddComponent<InputNameControl> ();
			return d;
		});
		Host.RegisterPrefab ("Prefabs/HeartBonusDialog", () => Scenes.Obj ("HeartBonusDialog"));
		Host.RegisterPrefab ("Prefabs/BuyingSellingDialog", () => {
			GameObject d = Fill (Scenes.Obj ("BuyingSellingDialog"), new string[0], "Arrow17");
			At<ScrollRect> (d.transform, Constants.OBJ_SCROLLRECT);
			FillItems fill = d.AddComponent<FillItems> ();
			fill.Container = At<Image> (d.transform, "ScrollRect/Container").gameObject;
			// The row prefab, a prefab of its own.
			GameObject row = Fill (Scenes.Obj ("ItemEntry"), new[] { "Available/ItemBackground/ItemName", "Available/ItemBackground/ItemDescription", "Available/ItemGenRate/ItemGenRateText", "Unavailable/ConditionText/ConditionNum" }, "Available/ItemIcon", "Available/NewIndicator", "Available/ItemGenRate/ItemGenRateImage");
			row.AddComponent<Button> ();
			InitPosition position = row.AddComponent<InitPosition> ();
			position.text = row.transform.Find ("Available/ItemGenRate/ItemGenRateText").gameObject;
			position.heart = row.transform.Find ("Available/ItemGenRate/ItemGenRateImage").gameObject;
			fill.ItemEntryPrefab = row;
			return d;
		});
		Host.RegisterPrefab ("Prefabs/BuyItemDialog", () => {
			GameObject d = Dialog ("BuyItemDialog", "Panel/TopPanel/CloseIcon", new[] { "Panel/TopPanel/ItemName", "Panel/TopPanel/ItemLevel", "Panel/TopPanel/ItemDescription", "Panel/MiddlePanel/ItemCurrentHeartGenText", "Panel/MiddlePanel/ItemNextHeartGenText", "Panel/BottomPanel/ItemHeartNeddedToPurchaseText" }, "Panel/TopPanel/ItemImageBackground/ItemImage", "Arrow18");
			Scenes.Button ("ButtonPositive", d.transform.Find ("Panel/BottomPanel"));
			return d;
		});
		Host.RegisterPrefab ("Prefabs/BuyItemAnimation", () => {
			ItemAnimationManager fly = Scenes.Ui<Image> ("BuyItemAnimation").gameObject.AddComponent<ItemAnimationManager> ();
			fly.animationSprites = fly.displaySprites = new[] { art };
			// It flies up from the bottom of the screen, a fifth of the way each frame.
			fly.p1 = fly.transform.localPosition = new Vector3 (0f, -600f, 0f);
			fly.inverseMoveTime = 10f;
			return fly.gameObject;
		});
		Host.RegisterPrefab ("Prefabs/BuySuccessDialog", () => Dialog ("BuySuccessDialog", "CloseButton", new[] { "BuyUpgradeItemPanel/ItemName", "BuyUpgradeItemPanel/ItemDescription" }, "BuyUpgradeItemPanel/ItemImage"));
		Host.RegisterPrefab ("Prefabs/AddedToAlbumDialog", () => Dialog ("AddedToAlbumDialog", "CloseButton", new[] { "ItemAddedPanel/ItemNo", "ItemAddedPanel/ItemDescription" }, "ItemAddedPanel/AlbumImage"));
	}

	// Added to the home scene: the tutorial's manager and marker, the shop and camera buttons, the
	// open menu panel under the name the tutorial reads, and the pet with its path, walking frames
	// and the first item (with its play frames) where the pet stands.
	public static void Home ()
	{
		Transform home = GameObject.Find ("HomeCanvas").transform, room = GameObject.Find ("Background").transform;
		Scenes.Obj ("TutorialManager").AddComponent<TutorialScript> ();
		Scenes.Obj ("Arrow10", home);
		BuyItemButton buy = GameObject.Find ("BuyItemsButton").AddComponent<BuyItemButton> ();
		Host.Wire (buy.GetComponent<Button> (), buy.ClickBuyButton);
		ScreenshotButton shot = Scenes.Button ("ScreenshotButton", home).gameObject.AddComponent<ScreenshotButton> ();
		Host.Wire (shot.GetComponent<Button> (), shot.CaptureScreenshot);
		shot.omochiAlbumImage = shot.potechiAlbumImage = shot.kanaAlbumImage = new Sprite[10];
		GameObject pet = GameObject.Find (Constants.CHARACTER_OBJECT);
		pet.AddComponent<Rigidbody2D> ();
		CharacterMoving moving = pet.AddComponent<CharacterMoving> ();
		moving.anim1L = moving.anim1R = moving.anim2L = moving.anim2R = moving.anim3L = moving.anim3R = new[] { art };
		Vector3 spot = pet.transform.localPosition;
		Scenes.Obj ("Point", Scenes.Obj ("MovingPath", room).transform).transform.localPosition = spot;
		Image pillow = GameObject.Find ("Pillow").GetComponent<Image> ();
		pillow.transform.localPosition = spot;
		pillow.sprite = art;
		pillow.GetComponent<AnimationSprites> ().animArray1 = new[] { art };
		Scenes.Ui<Image> ("anim1Pillow", room);
	}
}
