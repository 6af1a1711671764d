/*
 * Lists five dinners loaded from SaveData and lets the player buy those that can be bought but are
 * not yet owned. A purchase stops further taps on that entry, records the purchase and refreshes
 * GameManager. It then spawns 40 hearts over about four seconds and rebuilds the whole list.
 * OnDestroy stops that sequence and removes any hearts still present.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UniRx;

public class FillDinner : MonoBehaviour
{
	/// <summary>
	/// One heart is spawned every 0.1 s, so the full sequence takes about 4 s before the list
	/// rebuilds.
	/// </summary>
	private const int flyHeartNum = 40;
	public Sprite yelllowHear = null;
	public Sprite greyHeart = null;
	public GameObject ItemEntryPrefab;
	public GameObject Container;
	public Sprite d1 = null;
	public Sprite d2 = null;
	public Sprite d3 = null;
	public Sprite d4 = null;
	public Sprite d5 = null;
	public Sprite availWhite = null;
	public Sprite availYellow = null;
	[SerializeField]
	private float PlayerMoveSpeed = 1.4f;

	private List<GameObject> gsList = new List<GameObject>();
	private List<GameObject> heartList = new List<GameObject>();

	void Start ()
	{
		InitItems ();
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so old entries stay under Container until then
	/// while new ones are appended after them.
	/// </summary>
	public void InitItems() {
		foreach (Transform child in Container.transform) {
			Destroy (child.gameObject);
		}

		for (int i = 0; i < 5; ++i) {
			Dinner item = SaveData.LoadDinner(GetDinnerNameByIndex(i));
			GameObject tempItem = (GameObject)Instantiate (ItemEntryPrefab);
			Dinner.SetData(item, tempItem, GetDinnerIconByIndex(i));
			tempItem.transform.SetParent (Container.transform, false);

			// Only unbought, buyable dinners get a handler; all other entries stay inert.
			if (item.isBought () == false && item.canBuy () == true) {
				tempItem.GetComponent<Button> ().OnClickAsObservable ()
					.Subscribe (_ => {
						// Removing all listeners drops this subscription, so a second tap during
						// the animation cannot buy again.
						tempItem.GetComponent<Button> ().onClick.RemoveAllListeners ();
						tempItem.transform.Find("Available").GetComponent<Image>().sprite = availYellow;
						item.BuyDinner ();
						GameManager.RefreshDinnerState ();
						StartCoroutine( CreateHeart(tempItem) );

						SoundController soundController = GameObject.Find("objSE").GetComponent<SoundController>();
						if (soundController != null) {
							soundController.UnlockEffect();
						}
					});
			}

			gsList.Add (tempItem);
		}

		// Scroll To Top
		ScrollRect scrollRect = GameObject.Find ("ScrollRect").GetComponent<ScrollRect> ();
		StartCoroutine( MoveToTop(scrollRect) );
	}

	/// <summary>
	/// Each heart goes at a random point within ±xMax, ±yMax, using the camera's extents times 100.
	/// For example, orthographicSize 5 and aspect 0.5 give xMax 250 and yMax 500. Hearts are not
	/// removed when the loop ends; only OnDestroy removes them.
	/// </summary>
	private IEnumerator CreateHeart(GameObject tempItem) {
		for (int i = 1; i <= flyHeartNum; i++) {
			GameObject myHeart = Instantiate (Resources.Load("Prefabs/FlyHeart") as GameObject) as GameObject;

			float xMax = Camera.main.aspect * Camera.main.orthographicSize * 100;
			float yMax = Camera.main.orthographicSize * 100;

			myHeart.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
			myHeart.transform.localPosition = new Vector3 (Random.Range (-xMax, xMax), Random.Range (-yMax, yMax), 0);
			myHeart.transform.Translate (Vector2.right * PlayerMoveSpeed * Time.deltaTime);
			heartList.Add (myHeart);
			yield return new WaitForSeconds( 0.1f );
		}

		// Unity's bool check is false once the entry is destroyed. InitItems then rebuilds every
		// entry from SaveData, so the bought dinner shows its new state.
		if (tempItem) tempItem.transform.Find("Available").GetComponent<Image>().sprite = availWhite;
		InitItems ();
	}

	private void OnDestroy() {
		// Stopping first keeps a running CreateHeart from calling InitItems after this object is
		// gone.
		StopAllCoroutines ();

		foreach (GameObject obj in heartList) {
			if (obj) {
				Destroy (obj);
			}
		}
		heartList = new List<GameObject> ();
	}

	void Update ()
	{
	}

	protected IEnumerator MoveToTop(ScrollRect scrollRect){
		// Waits one frame so the layout includes the new entries before scrolling to the top.
		yield return null;
		scrollRect.verticalNormalizedPosition = 1f;
	}

	/// <summary>
	/// Maps indexes 0 to 4 to the names used as SaveData.LoadDinner keys; any other index gives an
	/// empty string.
	/// </summary>
	public static string GetDinnerNameByIndex(int i) {
		switch (i + 1) {
		case 1:
			return "おにぎり";
		case 2:
			return "みそしる";
		case 3:
			return "エナジードリング";
		case 4:
			return "ラーメン";
		case 5:
			return "お寿司";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Follows the same order as GetDinnerNameByIndex; an index outside 0 to 4 returns null.
	/// </summary>
	public Sprite GetDinnerIconByIndex(int i) {
		switch (i + 1) {
		case 1:
			return d1;
		case 2:
			return d2;
		case 3:
			return d3;
		case 4:
			return d4;
		case 5:
			return d5;
		default:
			return null;
		}
	}

}
