// The home scene's parts and the prefabs that the album, camera, share and video jobs look up, as
// the scene and prefabs would hold them. The pet (Omochi) has bought the cushion.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives the album tests a home scene with the camera, album, share and video buttons, plus the
/// dialog prefabs those buttons open. Load first writes the save data (active character, bought
/// cushion, heart rate), then registers prefab builders under their resource paths and hands Home
/// to Scenes.ExtendHome. Only after that does it load HomeScene and step once. Album and Home
/// assemble objects with the Scenes and Host helpers, and Photos gives each pet eleven sprites
/// whose sizes tell which photo was written.
/// </summary>
static class AlbumPrefabs
{
	/// <summary>
	/// The order sets each pet's sprite height and the name prefixes that tests look up, such as
	/// "KanaTab" and "ContainerOmochi".
	/// </summary>
	static readonly string[] Pets = { "Potechi", "Kana", "Omochi" };

	// Photo i of a character is 8 + i pixels wide and as high as its number in Pets plus 4.
	static Sprite[] Photos (int pet)
	{
		var s = new Sprite[11];
		// Photos(2)[0] is "Omochi0", 8 by 6, and Photos(1)[10] is "Kana10", 18 by 5; these are the
		// albumImage.png sizes the album test expects.
		for (int i = 0; i < 11; i++) s[i] = Host.Sprite (Pets[pet] + i, 8 + i, 4 + pet);
		return s;
	}

	/// <summary>
	/// A tile is a button with an "Unavailable" and an "Available" image, and tests read which of
	/// the two has scale one.
	/// </summary>
	static Transform Tile (string name, Transform parent)
	{
		Transform t = Scenes.Button (name, parent).transform;
		Scenes.Ui<Image> ("Unavailable", t);
		Scenes.Ui<Image> ("Available", t);
		return t;
	}

	static GameObject Album ()
	{
		FillAlbum album = Scenes.Ui<Image> ("AlbumDialog").gameObject.AddComponent<FillAlbum> ();
		album.ItemEntryPrefab = Tile ("ItemEntry", null).gameObject;
		album.potechiAlbumImage = Photos (0);
		album.kanaAlbumImage = Photos (1);
		album.omochiAlbumImage = Photos (2);
		var grids = new ScrollRect[3];
		var boxes = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// Each tab points at its pet's scroll rect, so tapping "KanaTab" swaps which grid is
			// shown.
			TabButton tab = Scenes.Button (Pets[i] + "Tab", album.transform).gameObject.AddComponent<TabButton> ();
			grids[i] = Scenes.Ui<ScrollRect> ("ScrollRect" + Pets[i], album.transform);
			tab.tab = grids[i].gameObject;
			boxes[i] = Scenes.Obj ("Container" + Pets[i], grids[i].transform);
			// Each pet's breakup tile sits beside, not inside, its container, so it is not counted
			// among the container's entries.
			Tile (Pets[i] + "BreakupImage", grids[i].transform);
		}
		album.scrollRect1 = grids[0];
		album.scrollRect2 = grids[1];
		album.scrollRect3 = grids[2];
		album.Container1 = boxes[0];
		album.Container2 = boxes[1];
		album.Container3 = boxes[2];
		return album.gameObject;
	}

	static void Home ()
	{
		// HomeCanvas, AlbumButton, TwitterButton and VideoButton must already exist in the built
		// scene, because Home finds them rather than creating them.
		Transform home = GameObject.Find ("HomeCanvas").transform;
		Prefabs.PetByTheCushion ();

		ScreenshotButton camera = Scenes.Button ("ScreenshotButton", home).gameObject.AddComponent<ScreenshotButton> ();
		Host.Wire (camera.GetComponent<Button> (), camera.CaptureScreenshot);
		camera.potechiAlbumImage = Photos (0);
		camera.kanaAlbumImage = Photos (1);
		camera.omochiAlbumImage = Photos (2);
		AlbumButton album = GameObject.Find ("AlbumButton").AddComponent<AlbumButton> ();
		Host.Wire (album.GetComponent<Button> (), album.ClickAlbumButton);

		GameObject.Find ("TwitterButton").AddComponent<TwitterButton> ();
		Scenes.Obj ("AdfurikunMovieRewardUtility").AddComponent<AdfurikunMovieRewardUtility> ();
		VideoButton video = GameObject.Find ("VideoButton").AddComponent<VideoButton> ();
		Host.Wire (video.GetComponent<Button> (), video.ClickVideoButton);
		// A second VideoButton on "VideoAds" lets tests check that this button refuses taps while
		// a bonus runs.
		Button ads = Scenes.Button ("VideoAds", home);
		Host.Wire (ads, ads.gameObject.AddComponent<VideoButton> ().ClickVideoButton);
		Scenes.Text ("VideoAdText", ads.transform);
		// The aura starts at scale zero; the bonus tests expect 0.65 while a share bonus runs and
		// zero once it ends.
		Scenes.Ui<Image> ("AuraIcon", home).gameObject.AddComponent<RotatingAura> ().transform.localScale = Vector3.zero;
		// The heart effect starts fully transparent, and the bonus countdown test expects alpha
		// zero again after the bonus.
		Scenes.Ui<Image> ("HeartGeneratingEffect", home).color = new Color (1f, 1f, 1f, 0f);
	}

	// Omochi at home with the cushion bought, giving `rate` hearts a second.
	public static void Load (double rate = 10)
	{
		// The save data is written before the scene loads so the scene starts with the cushion
		// bought; the default rate of 10 is the "10/ 秒" the bonus tests read.
		GameManager.SetActiveCharacter (1);
		Item pillow = SaveData.LoadItem ("クッション");
		pillow.boughtByOmochi = true;
		pillow.heartGenRate = rate;
		SaveData.SaveItem (pillow.itemName, pillow);

		// Prefabs are registered before HomeScene loads, so they exist by the time the buttons
		// look them up.
		Host.RegisterPrefab ("Prefabs/AlbumDialog", Album);
		Host.RegisterPrefab ("Prefabs/TapAlbumItemDialog", () => Prefabs.PhotoDialog ("TapAlbumItemDialog"));
		Host.RegisterPrefab ("Prefabs/AddedToAlbumDialog", () => Prefabs.PhotoDialog ("AddedToAlbumDialog"));
		Host.RegisterPrefab ("Prefabs/SocialNetworkShareDialog", () => {
			GameObject d = Scenes.Ui<Image> ("SocialNetworkShareDialog").gameObject;
			// The screenshot image starts as a 4 by 4 "Blank" sprite, which the share test expects
			// to remain when the screenshot file is missing.
			Scenes.Ui<Image> (Constants.SCREENSHOT_SOCIAL_DLG, d.transform).sprite = Host.Sprite ("Blank", 4, 4);
			Scenes.Button ("TwitterButton", d.transform).gameObject.AddComponent<TwitterButton> ();
			return d;
		});
		Host.RegisterPrefab ("Prefabs/WatchVideoDialog", () => {
			GameObject d = Scenes.Ui<Image> ("WatchVideoDialog").gameObject;
			Button b = Scenes.Button ("VideoAdButton", d.transform);
			Host.Wire (b, b.gameObject.AddComponent<VideoAdButton> ().ClickVideoAd);
			return d;
		});
		Scenes.ExtendHome = Home;
		Host.LoadScene ("HomeScene");
		Host.Step ();
	}
}
