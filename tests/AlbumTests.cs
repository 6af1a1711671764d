/*
 * Checks the album dialog, the photo added by a screenshot of the playing pet, and the share
 * dialog that a plain screenshot opens, all on top of AlbumPrefabs.Load. AlbumFile reads back the
 * albumImage.png that opening a photo writes, and its size identifies which sprite was shown.
 * Every test ends by asserting that nothing logged an exception.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AlbumTests : World
{
	static Vector3 Scale (string name) { return GameObject.Find (name).transform.localScale; }

	static Texture2D AlbumFile ()
	{
		// LoadImage resizes the 1 by 1 texture to the PNG's own size.
		var png = new Texture2D (1, 1);
		png.LoadImage (File.ReadAllBytes (Application.persistentDataPath + "/albumImage.png"));
		return png;
	}

	[Fact]
	public void AlbumShowsEachCharactersPhotos ()
	{
		// The save is set before loading: Omochi's cushion photo is already in the album and Kana
		// has broken up, so Kana's breakup tile becomes available.
		Item pillow = SaveData.LoadItem ("クッション");
		pillow.addedToAlbumOmochi = true;
		SaveData.SaveItem (pillow.itemName, pillow);
		SaveData.SetKanaBreakup (true);
		AlbumPrefabs.Load ();
		Host.Tap ("AlbumButton");
		Host.Step ();

		Transform omochi = GameObject.Find ("ContainerOmochi").transform;
		// Ten entries: of the eleven photos, the last belongs to the breakup tile, which shows
		// "No.11" below.
		Assert.Equal (10, omochi.childCount);
		Assert.Equal (Vector3.one, omochi.GetChild (0).Find ("Available").localScale);
		Assert.Equal (Vector3.one, omochi.GetChild (1).Find ("Unavailable").localScale);
		Assert.Equal (Vector3.zero, GameObject.Find ("ContainerKana").transform.GetChild (0).Find ("Available").localScale);
		Assert.Equal (Vector3.zero, Scale ("OmochiBreakupImage/Available"));
		Assert.Equal (Vector3.one, Scale ("KanaBreakupImage/Available"));

		Assert.Equal (Vector3.one, Scale ("ScrollRectOmochi"));
		Assert.Equal (Vector3.zero, Scale ("ScrollRectKana"));
		Host.Tap ("KanaTab");
		Assert.Equal (Vector3.zero, Scale ("ScrollRectOmochi"));
		Assert.Equal (Vector3.one, Scale ("ScrollRectKana"));

		// Tapping an unavailable entry opens no dialog.
		Host.Tap (omochi.GetChild (1).gameObject);
		Assert.Null (GameObject.Find ("TapAlbumItemDialog"));
		Host.Tap (omochi.GetChild (0).gameObject);
		Assert.Equal ("Ｎｏ．1", TextOf ("TapAlbumItemDialog/ItemAddedPanel/ItemNo"));
		Assert.Equal ("クッションで遊ぶおもち", TextOf ("TapAlbumItemDialog/ItemAddedPanel/ItemDescription"));
		// 8 by 6 is Omochi0: 8 + 0 wide and 4 + 2 high.
		Assert.Equal (new[] { 8, 6 }, new[] { AlbumFile ().width, AlbumFile ().height });

		Object.Destroy (GameObject.Find ("TapAlbumItemDialog"));
		Host.Tap ("KanaBreakupImage");
		Assert.Equal ("No.11", TextOf ("TapAlbumItemDialog/ItemAddedPanel/ItemNo"));
		Assert.Equal ("そつぎょうしたカナ", TextOf ("TapAlbumItemDialog/ItemAddedPanel/ItemDescription"));
		// 18 by 5 is Kana10: 8 + 10 wide and 4 + 1 high.
		Assert.Equal (new[] { 18, 5 }, new[] { AlbumFile ().width, AlbumFile ().height });
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void PhotoOfThePetPlayingGoesToTheAlbum ()
	{
		AlbumPrefabs.Load ();
		// With the threshold at 1, one second of running is enough for Badge4 to show.
		Find<CharacterMoving> ("Character").SetMaxThreshold (1);
		Host.Run (1f);
		Assert.Equal (Vector3.one, Scale ("Badge4"));

		Host.Tap ("ScreenshotButton");
		Assert.Equal ("Ｎｏ．1", TextOf ("AddedToAlbumDialog/ItemAddedPanel/ItemNo"));
		Assert.Equal ("クッションで遊ぶおもち", TextOf ("AddedToAlbumDialog/ItemAddedPanel/ItemDescription"));
		// Only the flag for the pet that was photographed is set.
		Assert.True (SaveData.LoadItem ("クッション").addedToAlbumOmochi);
		Assert.False (SaveData.LoadItem ("クッション").addedToAlbumKana);
		Assert.Equal (Vector3.zero, Scale ("Badge4"));

		Object.Destroy (GameObject.Find ("AddedToAlbumDialog"));
		// The photo is already in the album, so the later tap opens no album dialog but still
		// writes a screenshot file.
		Host.Run (2.5f);
		Host.Tap ("ScreenshotButton");
		Assert.Null (GameObject.Find ("AddedToAlbumDialog"));
		Assert.True (File.Exists (Path.Combine (Application.persistentDataPath, "IineZombie_0_Screenshot.jpg")));
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void ScreenshotOpensTheShareDialog ()
	{
		AlbumPrefabs.Load ();
		Host.Tap ("ScreenshotButton");
		Assert.True (File.Exists (Path.Combine (Application.persistentDataPath, "IineZombie_0_Screenshot.jpg")));
		// The share dialog appears between 1.9 and 2.0 seconds after the tap, and its sprite is as
		// wide as the screen.
		Host.Run (1.9f);
		Assert.Null (GameObject.Find ("SocialNetworkShareDialog"));
		Host.Run (0.1f);
		Assert.Equal (Screen.width, Find<Image> ("ScreenshotImage").sprite.texture.width);

		Object.Destroy (GameObject.Find ("SocialNetworkShareDialog"));
		Host.Run (0.5f);
		Host.Tap ("ScreenshotButton");
		// File names count up per screenshot, so the second one ends in _1; deleting it before the
		// dialog opens leaves the Blank sprite and logs a line naming the path other than the
		// plain "Filepath:" line.
		string second = Path.Combine (Application.persistentDataPath, "IineZombie_1_Screenshot.jpg");
		File.Delete (second);
		Host.Run (2f);
		Assert.Equal ("Blank", Find<Image> ("ScreenshotImage").sprite.name);
		Assert.Contains (Debug.lines, l => l.Contains (second) && l != "Filepath: " + second);
		Assert.Empty (Debug.exceptions);
	}
}
