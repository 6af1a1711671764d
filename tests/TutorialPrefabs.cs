// The parts of the home scene and the prefabs that the first-run tutorial and the greeting look up
// by name, built as the scene or prefab would hold them (the minimum each step reads).
using UnityEngine;
using UnityEngine.UI;

static class TutorialPrefabs
{
	static Sprite art;

	public static void Register ()
	{
		art = Host.Sprite ("Art");
		Host.RegisterPrefab ("Prefabs/TutorialBottom", () => Prefabs.MessageBox ("TutorialBottom"));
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
		Prefabs.Shop (System.Array.ConvertAll (Scenes.Furniture, n => Host.Sprite (n)));
		Host.RegisterPrefab ("Prefabs/BuyItemAnimation", () => {
			ItemAnimationManager fly = Scenes.Ui<Image> ("BuyItemAnimation").gameObject.AddComponent<ItemAnimationManager> ();
			fly.animationSprites = fly.displaySprites = new[] { art };
			// In place of the shop's: it flies up from the bottom of the screen, a fifth of the way
			// each frame, so the success dialog opens after the tutorial's step has begun.
			fly.p1 = fly.transform.localPosition = new Vector3 (0f, -600f, 0f);
			fly.inverseMoveTime = 10f;
			return fly.gameObject;
		});
		Host.RegisterPrefab ("Prefabs/AddedToAlbumDialog", () => Prefabs.PhotoDialog ("AddedToAlbumDialog"));
	}

	// Added to the home scene: the tutorial's manager and marker, the shop and camera buttons, and
	// the pet by the cushion it plays with.
	public static void Home ()
	{
		Transform home = GameObject.Find ("HomeCanvas").transform;
		Scenes.Obj ("TutorialManager").AddComponent<TutorialScript> ();
		Scenes.Obj ("Arrow10", home);
		BuyItemButton buy = GameObject.Find ("BuyItemsButton").AddComponent<BuyItemButton> ();
		Host.Wire (buy.GetComponent<Button> (), buy.ClickBuyButton);
		ScreenshotButton shot = Scenes.Button ("ScreenshotButton", home).gameObject.AddComponent<ScreenshotButton> ();
		Host.Wire (shot.GetComponent<Button> (), shot.CaptureScreenshot);
		shot.omochiAlbumImage = shot.potechiAlbumImage = shot.kanaAlbumImage = new Sprite[10];
		Prefabs.PetByTheCushion ();
	}
}
