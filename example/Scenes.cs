// The Unity player's part for this game: scenes and prefabs are not written, so these builders make
// the objects that the game's scripts look up, with their components and serialized fields as the
// scene or prefab would hold them, and register them with the engine stand-in. Art and sound are
// blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Each name becomes an Image under Background with an AnimationSprites component whose three
	/// sprite arrays stay empty.
	/// </summary>
	public static readonly string[] Furniture = { "Pillow", "Speaker", "Bear", "HobbyHorse", "Mirror", "Refrigerator", "Console", "Bed", "Furnace", "Cleaner" };

	// Extra objects a caller wants in the home scene (the parts of the scene its run looks up).
	public static Action ExtendHome;

	/// <summary>
	/// Host.RegisterScene and RegisterPrefab write into World.Current, so this must run again after
	/// each Host.NewWorld. The scene builders run only when their scene loads, but both prefabs are
	/// built here at once.
	/// </summary>
	public static void Register ()
	{
		Host.RegisterScene ("Splash", () => Obj ("SplashScreen").AddComponent<SplashScreen> ());
		Host.RegisterScene ("SelectCharacter", SelectCharacterScene);
		Host.RegisterScene ("HomeScene", HomeScene);
		Host.RegisterPrefab ("Prefabs/BoxHeart", () => {
			GameObject heart = Ui<Image> ("BoxHeart").gameObject;
			heart.AddComponent<Fly> ();
			return heart;
		});
		Host.RegisterPrefab ("Prefabs/NumberHeart", () => {
			GameObject number = Ui<Text> ("NumberHeart").gameObject;
			number.AddComponent<Outline> ();
			number.AddComponent<FlyUpStraight> ();
			return number;
		});
	}

	public static GameObject Obj (string name, Transform parent = null)
	{
		var go = new GameObject (name);
		// The false keeps the new object's local transform, so a localPosition set afterwards is
		// measured from the parent.
		if (parent != null) go.transform.SetParent (parent, false);
		return go;
	}

	public static T Ui<T> (string name, Transform parent = null) where T : Component
	{
		return Obj (name, parent).AddComponent<T> ();
	}

	public static Text Text (string name, Transform parent = null) { return Ui<Text> (name, parent); }

	// An Image with a Button, and the call the scene wires on it.
	public static Button Button (string name, Transform parent = null, UnityEngine.Events.UnityAction onClick = null)
	{
		Button b = Ui<Image> (name, parent).gameObject.AddComponent<Button> ();
		// Without onClick the button has no wired call, so a Host.Tap on it does only what the
		// game's scripts add as listeners.
		if (onClick != null) Host.Wire (b, onClick);
		return b;
	}

	// objSE: ten AudioSources, one per AudioList slot, and their clips.
	public static SoundController SoundEffects ()
	{
		GameObject se = Obj ("objSE");
		// Ten sources, one for each AudioList member from PlayFurniture to LevelUp; a new
		// AudioList member needs another source here.
		for (int i = 0; i < 10; i++) se.AddComponent<AudioSource> ();
		SoundController sound = se.AddComponent<SoundController> ();
		sound.PlayFunitureClip = Host.Clip ("PlayFuniture", 0.5f);
		sound.SlideDownClip = Host.Clip ("SlideDown");
		sound.TapCharacterClip = Host.Clip ("TapCharacter");
		sound.ThrowFunitureClip = Host.Clip ("ThrowFuniture");
		sound.UnlockBuyAddPhotoSuccess = Host.Clip ("UnlockBuyAddPhotoSuccess");
		sound.LikeButton = Host.Clip ("LikeButton");
		sound.CameraButton = Host.Clip ("CameraButton");
		sound.CancelClip = Host.Clip ("Cancel");
		sound.OtherButton = Host.Clip ("OtherButton");
		sound.LevelUpButton = Host.Clip ("LevelUp");
		return sound;
	}

	static void SelectCharacterScene ()
	{
		SoundEffects ();
		foreach (string name in new[] { "TopText", "NameText", "BloodTypeText", "BirthdayText", "FavoriteFoodText", "PersonalityText" }) Text (name);
		for (int i = 1; i <= 3; i++) {
			Button ("Character" + i);
			Ui<Image> ("Cone" + i);
		}
		Ui<Image> ("BottomPanel");
		// Scale zero keeps BottomPanelSelected invisible at the start, while BottomPanel keeps its
		// full scale.
		Ui<Image> ("BottomPanelSelected").transform.localScale = Vector3.zero;
		Button ("SelectButton");
		Button ("ConfirmButton");
		Button ("BackButton");
		// Added last, so every object named above already exists when SelectCharacter is created.
		Obj ("SelectCharacter").AddComponent<SelectCharacter> ();
	}

	static void HomeScene ()
	{
		SoundEffects ();
		GameObject bgm = Obj ("objBGM");
		BGMController music = bgm.AddComponent<BGMController> ();
		music.BGMClip = Host.Clip ("BGM", 60f);
		music.ShareNBonusClip = Host.Clip ("ShareNBonus", 60f);
		music.EndingBGM = Host.Clip ("EndingBGM", 60f);

		Transform home = Ui<Canvas> ("HomeCanvas").transform;
		Transform background = Ui<Image> ("Background", home).transform;
		foreach (string item in Furniture) Ui<Image> (item, background).gameObject.AddComponent<AnimationSprites> ();
		// The character and the furniture share Background as parent. The character sits 200 below
		// Background's centre, and the heart counter object sits 300 above HomeCanvas's centre.
		Ui<Image> (Constants.CHARACTER_OBJECT, background).transform.localPosition = new Vector3 (0f, -200f, 0f);
		Obj (Constants.NUM_HEART_OBJECT, home).transform.localPosition = new Vector3 (0f, 300f, 0f);
		Text ("NumDayText", home);
		Button ("HeartIcon", home);
		Button ("LikeButton", home).gameObject.AddComponent<LikeButton> ();
		// Button is called without onClick because RateAppButton does not exist yet; its OnClick
		// is wired on the next line, once the component has been added.
		RateAppButton rate = Button ("RateAppButton", home).gameObject.AddComponent<RateAppButton> ();
		Host.Wire (rate.GetComponent<Button> (), rate.OnClick);

		BottomMenuControl menu = Obj (Constants.OBJ_BOTTOM_MENU, home).AddComponent<BottomMenuControl> ();
		Transform m = menu.transform;
		// These fields are filled by hand, as the scene would hold them. ShowMenu is made under
		// HomeCanvas, not under the menu.
		menu.menuShow = Ui<Image> ("ShowImage", m).gameObject;
		menu.menuHide = Ui<Image> ("HideImage", m).gameObject;
		menu.b1 = Button ("BuyItemsButton", m).gameObject;
		menu.b2 = Button ("DinnerButton", m).gameObject;
		menu.b3 = Button ("AlbumButton", m).gameObject;
		menu.b4 = Button ("StatusButton", m).gameObject;
		menu.b5 = Button ("SettingButton", m).gameObject;
		menu.t1 = Button ("TwitterButton", m).gameObject;
		menu.t2 = Button ("VideoButton", m).gameObject;
		menu.badge0 = Ui<Image> ("Badge0", m).gameObject;
		menu.badge1 = Ui<Image> ("Badge1", m).gameObject;
		menu.badge2 = Ui<Image> ("Badge2", m).gameObject;
		menu.badge3 = Ui<Image> ("Badge3", m).gameObject;
		menu.badge4 = Ui<Image> ("Badge4", m).gameObject;
		Button ("ShowMenu", home);

		// A root object, not a child of HomeCanvas.
		Ui<Canvas> (Constants.OVERLAY_CANVAS);

		GameManager game = Obj ("GameManager").AddComponent<GameManager> ();
		// GameManager's text fields get new objects under HomeCanvas, which Program later reads by
		// name.
		game.heartDisplay = Text ("HeartText", home);
		game.heartPerSecond = Text ("HeartPerSecondText", home);
		game.bonusText = Text ("BonusText", home).gameObject;
		// Runs last, after GameManager exists, so what it adds can find everything built above.
		if (ExtendHome != null) ExtendHome ();
	}
}
