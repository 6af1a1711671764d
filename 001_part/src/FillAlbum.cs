/*
 * Builds the album screen at Start with one ten-entry grid per character. Each grid's entries are
 * created from ItemEntryPrefab and marked unlocked or locked from the flags in
 * GameManager.itemArray. The character JSON files loaded from Resources supply the names used in
 * entry descriptions. Unlocked entries get a click handler that opens a detail dialog and writes
 * that entry's sprite to a PNG file. Three special eleventh entries are not created here: they
 * already exist in the scene and are switched on by the SaveData breakup checks. Every scroll view
 * is then reset to the top twice, once immediately and once after a short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class FillAlbum : MonoBehaviour
{
	/// <summary>
	/// The prefab needs a Button at its root and children named "Unavailable" and "Available", the
	/// latter holding an Image; Find returns null for a missing child and the chained call then
	/// throws.
	/// </summary>
	public GameObject ItemEntryPrefab;
	/// <summary>
	/// Container1 receives the Potechi entries, Container2 the Kana entries and Container3 the
	/// Omochi entries.
	/// </summary>
	public GameObject Container1;
	public GameObject Container2;
	public GameObject Container3;
	/// <summary>
	/// Each is passed to MoveToTop, so all three must be assigned or the coroutine throws once its
	/// delay ends.
	/// </summary>
	public ScrollRect scrollRect1 = null;
	public ScrollRect scrollRect2 = null;
	public ScrollRect scrollRect3 = null;
	/// <summary>
	/// Indexes 0 to 9 match GameManager.itemArray and index 10 is the special entry, so each array
	/// needs at least 11 sprites.
	/// </summary>
	public Sprite[] potechiAlbumImage;
	public Sprite[] kanaAlbumImage;
	public Sprite[] omochiAlbumImage;
	private Character kana;
	private Character potechi;
	private Character omochi;
	/// <summary>
	/// These collect the created entries in creation order.
	/// </summary>
	private List<GameObject> gsList1 = new List<GameObject>();
	private List<GameObject> gsList2 = new List<GameObject>();
	private List<GameObject> gsList3 = new List<GameObject>();
	/// <summary>
	/// Texts for the special No.11 dialog, used in place of the numbered text the regular entries
	/// build.
	/// </summary>
	string ITEM_NO_11 = "No.11";
	string OMOCHI_ITEM_NO_11_TEXT = "そつぎょうしたおもち";
	string POTECHI_ITEM_NO_11_TEXT = "そつぎょうしたポテチ";
	string KANA_ITEM_NO_11_TEXT = "そつぎょうしたカナ";

	void Start ()
	{
		// Only the name field of each deserialized Character is used below; if the asset is
		// missing, the cast gives null and reading .text throws.
		TextAsset txt1 = Resources.Load (Path.Combine ("Texts", "Kana")) as TextAsset;
		kana = JsonUtility.FromJson<Character> (txt1.text);

		TextAsset txt2 = Resources.Load (Path.Combine ("Texts", "Potechi")) as TextAsset;
		potechi = JsonUtility.FromJson<Character> (txt2.text);

		TextAsset txt3 = Resources.Load (Path.Combine ("Texts", "Omochi")) as TextAsset;
		omochi = JsonUtility.FromJson<Character> (txt3.text);

		// These run 0.1 s later, after the entries created below have been laid out.
		StartCoroutine (MoveToTop (scrollRect1));
		StartCoroutine (MoveToTop (scrollRect2));
		StartCoroutine (MoveToTop (scrollRect3));

		// Refreshed before the loop reads the addedToAlbum flags from GameManager.itemArray.
		GameManager.RefreshItemState ();
		for (int i = 0; i < 10; ++i) {
			string strItemName = string.Empty;
			// Lambdas in a for loop share the single variable i, which is 10 once the loop ends,
			// so a handler using i would index sprite 10. Each pass's own copy keeps the handler
			// tied to its entry, and strItemName is likewise a fresh variable each pass.
			int iterator = i;

			// Maps the index to an item name; the dialog description is that name followed by
			// "で遊ぶ" and the character's name.
			switch (iterator) {
			case 0:
				strItemName = "クッション";
				break;
			case 1:
				strItemName = "スピーカー";
				break;
			case 2:
				strItemName = "ぬいぐるみ";
				break;
			case 3:
				strItemName = "ロデオマシーン";
				break;
			case 4:
				strItemName = "スタンドミラー";
				break;
			case 5:
				strItemName = "れいぞうこ";
				break;
			case 6:
				strItemName = "ゲーム機";
				break;
			case 7:
				strItemName = "ベッド";
				break;
			case 8:
				strItemName = "こたつ";
				break;
			case 9:
				strItemName = "ロボット掃除機";
				break;
			}

			// Potechi
			GameObject objEntryPotechi = (GameObject)Instantiate (ItemEntryPrefab);
			// Passing false keeps the prefab's local layout values instead of preserving its world
			// position under the container.
			objEntryPotechi.transform.SetParent (Container1.transform, false);

			Item tempItemPotechi = GameManager.itemArray [i];
			// Visibility is switched by scaling the two children to zero or one instead of
			// deactivating them; locked entries get no listener, so tapping them does nothing.
			if (tempItemPotechi.addedToAlbumPotechi == true) {
				objEntryPotechi.transform.Find ("Unavailable").transform.localScale = Vector3.zero;
				objEntryPotechi.transform.Find ("Available").transform.localScale = Vector3.one;
				objEntryPotechi.transform.Find ("Available").GetComponent<Image> ().sprite = potechiAlbumImage [i];

				objEntryPotechi.GetComponent<Button> ().onClick.AddListener (() => {
					// The sound plays only when a SoundController is found on objSE.
					SoundController soundController = GameObject.Find("objSE").GetComponent<SoundController>();
					if (soundController != null) {
						soundController.OtherEffect();
					}

					// A new dialog is created on every tap, and SetAsLastSibling draws it above
					// the other OverlayCanvas children.
					GameObject dlgObj = (GameObject)Instantiate (Resources.Load ("Prefabs/TapAlbumItemDialog"));
					dlgObj.name = "TapAlbumItemDialog";
					dlgObj.transform.SetParent (GameObject.Find ("OverlayCanvas").transform, false);
					dlgObj.transform.SetAsLastSibling ();

					Debug.Log ("Index: " + iterator.ToString ());

					// The shown number is one-based: iterator 0 displays "Ｎｏ．1".
					dlgObj.transform.Find ("ItemAddedPanel/ItemNo").GetComponent<Text> ().text = "Ｎｏ．" + (iterator+1).ToString();
					dlgObj.transform.Find ("ItemAddedPanel/ItemDescription").GetComponent<Text> ().text = strItemName + "で遊ぶ" + potechi.name;
					dlgObj.transform.Find ("ItemAddedPanel/AlbumImage").GetComponent<Image> ().sprite = (Sprite)potechiAlbumImage [iterator];
					// Every tap writes to the same file, so it holds the image of the last entry
					// tapped in any grid.
					SaveTextureToFile(potechiAlbumImage[iterator]);
				});
			} else {
				objEntryPotechi.transform.Find ("Unavailable").transform.localScale = Vector3.one;
				objEntryPotechi.transform.Find ("Available").transform.localScale = Vector3.zero;
			}
			gsList1.Add (objEntryPotechi);

			// Kana
			GameObject objEntryKana = (GameObject)Instantiate (ItemEntryPrefab);
			Item tempItemKana = GameManager.itemArray [i];
			if (tempItemKana.addedToAlbumKana == true) {
				objEntryKana.transform.Find ("Unavailable").transform.localScale = Vector3.zero;
				objEntryKana.transform.Find ("Available").transform.localScale = Vector3.one;
				objEntryKana.transform.Find ("Available").GetComponent<Image> ().sprite = kanaAlbumImage [i];

				objEntryKana.GetComponent<Button> ().onClick.AddListener (() => {
					SoundController soundController = GameObject.Find("objSE").GetComponent<SoundController>();
					if (soundController != null) {
						soundController.OtherEffect();
					}

					GameObject dlgObj = (GameObject)Instantiate (Resources.Load ("Prefabs/TapAlbumItemDialog"));
					dlgObj.name = "TapAlbumItemDialog";
					dlgObj.transform.SetParent (GameObject.Find ("OverlayCanvas").transform, false);
					dlgObj.transform.SetAsLastSibling ();

					dlgObj.transform.Find ("ItemAddedPanel/ItemNo").GetComponent<Text> ().text = "Ｎｏ．" + (iterator+1).ToString();
					dlgObj.transform.Find ("ItemAddedPanel/ItemDescription").GetComponent<Text> ().text = strItemName + "で遊ぶ" + kana.name;
					dlgObj.transform.Find ("ItemAddedPanel/AlbumImage").GetComponent<Image> ().sprite = (Sprite)kanaAlbumImage [iterator];
					SaveTextureToFile(kanaAlbumImage[iterator]);
				});
			} else {
				objEntryKana.transform.Find ("Unavailable").transform.localScale = Vector3.one;
				objEntryKana.transform.Find ("Available").transform.localScale = Vector3.zero;
			}
			objEntryKana.transform.SetParent (Container2.transform, false);
			gsList2.Add (objEntryKana);

			// Omochi
			GameObject objEntryOmochi = (GameObject)Instantiate (ItemEntryPrefab);
			objEntryOmochi.transform.SetParent (Container3.transform, false);
			Item tempItemOmochi = GameManager.itemArray [i];
			if (tempItemOmochi.addedToAlbumOmochi == true) {
				objEntryOmochi.transform.Find ("Unavailable").transform.localScale = Vector3.zero;
				objEntryOmochi.transform.Find ("Available").transform.localScale = Vector3.one;
				objEntryOmochi.transform.Find ("Available").GetComponent<Image> ().sprite = omochiAlbumImage [i];

				objEntryOmochi.GetComponent<Button> ().onClick.AddListener (() => {
					SoundController soundController = GameObject.Find("objSE").GetComponent<SoundController>();
					if (soundController != null) {
						soundController.OtherEffect();
					}

					GameObject dlgObj = (GameObject)Instantiate (Resources.Load ("Prefabs/TapAlbumItemDialog"));
					dlgObj.name = "TapAlbumItemDialog";
					dlgObj.transform.SetParent (GameObject.Find ("OverlayCanvas").transform, false);
					dlgObj.transform.SetAsLastSibling ();

					dlgObj.transform.Find ("ItemAddedPanel/ItemNo").GetComponent<Text> ().text = "Ｎｏ．" + (iterator+1).ToString();
					dlgObj.transform.Find ("ItemAddedPanel/ItemDescription").GetComponent<Text> ().text = strItemName + "で遊ぶ" + omochi.name;
					dlgObj.transform.Find ("ItemAddedPanel/AlbumImage").GetComponent<Image> ().sprite = (Sprite)omochiAlbumImage [iterator];
					SaveTextureToFile(omochiAlbumImage[iterator]);
				});
			} else {
				objEntryOmochi.transform.Find ("Unavailable").transform.localScale = Vector3.one;
				objEntryOmochi.transform.Find ("Available").transform.localScale = Vector3.zero;
			}
			gsList3.Add (objEntryOmochi);
		}


		// Special Items

		// Omochi Breakup
		if (SaveData.OmochiBreakup () == true) {
			// The special entries are looked up by name in the scene and their sprite is index 10
			// of the character's array; unlike the regular handlers, these play no sound.
			GameObject obj = GameObject.Find ("OmochiBreakupImage");
			obj.transform.Find ("Unavailable").transform.localScale = Vector3.zero;
			obj.transform.Find ("Available").transform.localScale = Vector3.one;
			obj.transform.Find ("Available").GetComponent<Image> ().sprite = omochiAlbumImage[10];

			obj.GetComponent<Button> ().onClick.AddListener (() => {
				GameObject dlgObj = (GameObject)Instantiate (Resources.Load ("Prefabs/TapAlbumItemDialog"));
				dlgObj.name = "TapAlbumItemDialog";
				dlgObj.transform.SetParent (GameObject.Find ("OverlayCanvas").transform, false);
				dlgObj.transform.SetAsLastSibling ();

				dlgObj.transform.Find ("ItemAddedPanel/ItemNo").GetComponent<Text> ().text = ITEM_NO_11;
				dlgObj.transform.Find ("ItemAddedPanel/ItemDescription").GetComponent<Text> ().text = OMOCHI_ITEM_NO_11_TEXT;
				dlgObj.transform.Find ("ItemAddedPanel/AlbumImage").GetComponent<Image> ().sprite = (Sprite)omochiAlbumImage[10];
				SaveTextureToFile(omochiAlbumImage[10]);
			});
		} else {
			GameObject obj = GameObject.Find ("OmochiBreakupImage");
			obj.transform.Find ("Unavailable").transform.localScale = Vector3.one;
			obj.transform.Find ("Available").transform.localScale = Vector3.zero;
		}

		// Potechi Breakup
		if (SaveData.PotechiBreakup () == true) {
			GameObject obj = GameObject.Find ("PotechiBreakupImage");
			obj.transform.Find ("Unavailable").transform.localScale = Vector3.zero;
			obj.transform.Find ("Available").transform.localScale = Vector3.one;
			obj.transform.Find ("Available").GetComponent<Image> ().sprite = potechiAlbumImage[10];

			obj.GetComponent<Button> ().onClick.AddListener (() => {
				GameObject dlgObj = (GameObject)Instantiate (Resources.Load ("Prefabs/TapAlbumItemDialog"));
				dlgObj.name = "TapAlbumItemDialog";
				dlgObj.transform.SetParent (GameObject.Find ("OverlayCanvas").transform, false);
				dlgObj.transform.SetAsLastSibling ();

				dlgObj.transform.Find ("ItemAddedPanel/ItemNo").GetComponent<Text> ().text = ITEM_NO_11;
				dlgObj.transform.Find ("ItemAddedPanel/ItemDescription").GetComponent<Text> ().text = POTECHI_ITEM_NO_11_TEXT;
				dlgObj.transform.Find ("ItemAddedPanel/AlbumImage").GetComponent<Image> ().sprite = (Sprite)potechiAlbumImage[10];
				SaveTextureToFile(potechiAlbumImage[10]);
			});
		} else {
			GameObject obj = GameObject.Find ("PotechiBreakupImage");
			obj.transform.Find ("Unavailable").transform.localScale = Vector3.one;
			obj.transform.Find ("Available").transform.localScale = Vector3.zero;
		}

		// Kana Breakup
		if (SaveData.KanaBreakup () == true) {
			GameObject obj = GameObject.Find ("KanaBreakupImage");
			obj.transform.Find ("Unavailable").transform.localScale = Vector3.zero;
			obj.transform.Find ("Available").transform.localScale = Vector3.one;
			obj.transform.Find ("Available").GetComponent<Image> ().sprite = kanaAlbumImage[10];

			obj.GetComponent<Button> ().onClick.AddListener (() => {
				GameObject dlgObj = (GameObject)Instantiate (Resources.Load ("Prefabs/TapAlbumItemDialog"));
				dlgObj.name = "TapAlbumItemDialog";
				dlgObj.transform.SetParent (GameObject.Find ("OverlayCanvas").transform, false);
				dlgObj.transform.SetAsLastSibling ();

				dlgObj.transform.Find ("ItemAddedPanel/ItemNo").GetComponent<Text> ().text = ITEM_NO_11;
				dlgObj.transform.Find ("ItemAddedPanel/ItemDescription").GetComponent<Text> ().text = KANA_ITEM_NO_11_TEXT;
				dlgObj.transform.Find ("ItemAddedPanel/AlbumImage").GetComponent<Image> ().sprite = (Sprite)kanaAlbumImage[10];
				SaveTextureToFile(kanaAlbumImage[10]);
			});
		} else {
			GameObject obj = GameObject.Find ("KanaBreakupImage");
			obj.transform.Find ("Unavailable").transform.localScale = Vector3.one;
			obj.transform.Find ("Available").transform.localScale = Vector3.zero;
		}

	
		// Sets the scroll views to the top at once, found by name rather than through the
		// inspector fields; the MoveToTop coroutines repeat this after layout has settled.
		GameObject.Find ("ScrollRectOmochi").GetComponent<ScrollRect> ().verticalNormalizedPosition = 1f;
		GameObject.Find ("ScrollRectPotechi").GetComponent<ScrollRect> ().verticalNormalizedPosition = 1f;
		GameObject.Find ("ScrollRectKana").GetComponent<ScrollRect> ().verticalNormalizedPosition = 1f;
	}

	/// <summary>
	/// Copies the sprite's region out of its source texture into a new texture and saves it as PNG.
	/// GetPixels throws unless the source texture is readable, and SetPixels needs width × height
	/// colors, taken here from sprite.rect.
	/// </summary>
	void SaveTextureToFile(Sprite sprite){
			Texture2D tex = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);

			Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x,
				(int)sprite.textureRect.y,
				(int)sprite.textureRect.width,
				(int)sprite.textureRect.height);

			tex.SetPixels(newColors);
			// Apply uploads the copied pixels before encoding.
			tex.Apply();

			byte[] byteArray = tex.EncodeToPNG();
			// Only the temporary texture is destroyed; the encoded bytes are kept for writing.
			Destroy(tex);

			// The path is plain concatenation with no separator added, so
			// GameManager.albumFileName must begin with one; an existing file is overwritten.
			File.WriteAllBytes(Application.persistentDataPath + GameManager.albumFileName, byteArray);
			Debug.Log("SaveTextureToFile finished.");
    }

	void Update ()
	{
	}

	/// <summary>
	/// Waits 0.1 s and forces a canvas update so the content size includes the new entries. It then
	/// sets verticalNormalizedPosition to 1, the top, and forces another update so the change shows
	/// at once.
	/// </summary>
	protected IEnumerator MoveToTop(ScrollRect scrollRect)
	{
		yield return new WaitForSeconds(0.1f);
		Canvas.ForceUpdateCanvases();
		Debug.Log(scrollRect.transform.name);
		scrollRect.verticalNormalizedPosition = 1f;
		Canvas.ForceUpdateCanvases();
	}

}
