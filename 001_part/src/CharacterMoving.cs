/*
 * Moves an on-screen character between the children of MovingPath in turn and, at random
 * intervals, sends it to a bought item to play an animation with it. Update starts each walking
 * leg through ChangeDirectionAndMoving. TryPlayItem reschedules itself with Invoke and can break
 * off wandering; MoveAndPlayItem then chains the walk to the item with PlayWithItem, which resumes
 * wandering from the nearest path point. The wandering and animateWhileMoving handles and the
 * donePlayingItem flag keep these paths from overlapping. Static flags on DragUI and GameManager
 * pause or stop movement.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UniRx;

public class CharacterMoving : MonoBehaviour {

	public Sprite c1;
	public Sprite c2;
	public Sprite c3;

	public Sprite[] anim1L;
	public Sprite[] anim1R;

	public Sprite[] anim2L;
	public Sprite[] anim2R;

	public Sprite[] anim3L;
	public Sprite[] anim3R;

    public float timeToChangeObject = 10f;
	private float timeToChangeDirection = 0.1f;
	/// <summary>
	/// Delay in seconds before each TryPlayItem attempt, both from Start and whenever it
	/// reschedules.
	/// </summary>
	private float timeToRandomPlayObject = 10f;

	/// <summary>
	/// Child index of MovingPath for the next leg; it wraps to 0 after the last child.
	/// </summary>
	private int index = 0;
	private Vector3 oldPos;
	private Vector3 newPos;

	private GameObject objToMoveTo;
	/// <summary>
	/// A non-null handle blocks ChangeDirectionAndMoving. TryPlayItem stops the coroutine without
	/// clearing the handle, so Update cannot restart wandering until PlayWithItem clears it.
	/// </summary>
	private Coroutine wandering;

	private BottomMenuControl bottomMenu;
	/// <summary>
	/// Static, so every instance shares the badge state, which GetCameraBadge reads.
	/// </summary>
	private static bool showCameraBadge = false;

	/// <summary>
	/// Index into GameManager.itemArray of the item being played; it also indexes the tables in
	/// PlayWithItem.
	/// </summary>
	private int PlayingIndex = 0;

	/// <summary>
	/// TryPlayItem rolls 0 to maxThreshold - 1. A roll below oldThreshold plays an item, and a roll
	/// of newThreshold or less prefers a new one. With the defaults, 40 of 100 rolls play, and 21
	/// of those favour new items.
	/// </summary>
	private int maxThreshold = 100;
	private int oldThreshold = 40;
	private int newThreshold = 20;

	private Coroutine animateWhileMoving;
	/// <summary>
	/// HomeCanvas x scale, multiplied into the walking speed so that movement matches the canvas
	/// size.
	/// </summary>
	private float scale;

	/// <summary>
	/// False from the moment an item is picked until PlayWithItem ends; TryPlayItem does nothing
	/// while it is false.
	/// </summary>
	private bool donePlayingItem = true;
	public static bool keepPlaying = false;

	private int playRepeatRate = 6;
	private float animateSpeed = 0.5f;
	/// <summary>
	/// AnimateWhileMoving reads this array every frame, so replacing it turns the character on the
	/// next frame.
	/// </summary>
	private Sprite[] movingSpriteArray;
	private GameObject currentPlayingItem;

	/// <summary>
	/// Each frame the character moves at most scale * inverseMoveTime * Time.deltaTime toward its
	/// target.
	/// </summary>
	public static float inverseMoveTime = 10f;
	/// <summary>
	/// Compared with the squared distance, so 0.1 means arrival within about 0.32 units.
	/// </summary>
	public static float deltaPosition = 0.1f;

	/// <summary>
	/// Number of 0.2 second frames an item plays, about 30 seconds, unless keepPlaying holds it
	/// longer.
	/// </summary>
	private int PLAY_ITEM_INTERVAL = 150;

	public static bool allowPlayingItem = true;

	/// <summary>
	/// Non-null while the jump started from Update runs, which blocks a second one.
	/// </summary>
	private Coroutine jumping;

	// Use this for initialization
	public void Start () {

       // Characters 1 to 3 pick the starting sprite; any other value keeps the current one.
       scale = GameObject.Find("HomeCanvas").transform.localScale.x;


        switch (GameManager.GetActiveCharacter())
        {

            case 1:
                gameObject.GetComponent<Image>().sprite = c1;
                break;
            case 2:
                gameObject.GetComponent<Image>().sprite = c2;
                break;
            case 3:
                gameObject.GetComponent<Image>().sprite = c3;
                break;

        }

		bottomMenu = GameObject.Find ("BottomMenu").GetComponent<BottomMenuControl>();
		ChangeDirectionAndMoving();
		Invoke ("TryPlayItem", timeToRandomPlayObject);
	}
	
	// Update is called once per frame
	public void Update () {

		// Because ChangeDirectionAndMoving returns while a leg runs, calling it every frame only
		// starts a leg after arrival. When the game is ending, pending Invoke calls and both
		// coroutines are stopped.
		if (!GameManager.isEnding) {
			ChangeDirectionAndMoving ();
		} else {
			CancelInvoke ();

			if (wandering != null) {
				StopCoroutine (wandering);
			}

			if (animateWhileMoving != null) {
				StopCoroutine (animateWhileMoving);
			}
		}

		if (DragUI.isJump && jumping == null) {
			jumping = StartCoroutine (CharacterJumping ());
		}
	}

	public void CallJumping(){
		StartCoroutine(CharacterJumping());
	}

	/// <summary>
	/// Eleven steps of 0.04 seconds. position is counter % 5, with a sign that flips at counters 5
	/// and 10, and the rise is 2 * position², so the heights run 2, 8, 18, 32, 0, 2, 8, 18, 32, 0,
	/// 2. Squaring hides the sign.
	/// </summary>
	IEnumerator CharacterJumping(){
		Vector3 oldPos = gameObject.transform.position;


		int counter = 0;
		int position = 0;
		int sign = 1;
		while (counter <= 10) {
			counter++;
			if (counter % 5 == 0) {
				sign = -sign;
			}
			position = (counter % 5) * sign;
			gameObject.transform.position = oldPos + new Vector3 (0f, 2 * position * position, 0f);
			yield return new WaitForSeconds (0.04f);
		}
		DragUI.isJump = false;
		jumping = null;
	}

	public int GetPlayingIndex(){
		return PlayingIndex;
	}

	/// <summary>
	/// The thresholds stay fixed, so a larger maximum lowers the chance of playing; any value under
	/// 1000 also starts an attempt at once.
	/// </summary>
	public void SetMaxThreshold(int max){
		maxThreshold = max;
		if (max < 1000) {
			Invoke ("TryPlayItem", 0f);
		}
	}

	private void TryPlayItem(){
		// Returns without rescheduling; after a play, PlayWithItem's own Invoke restarts the
		// cycle.
		if (!donePlayingItem || GameManager.isEnding) {
			return;
		}

		int tryNumber = Random.Range (0, maxThreshold);

		// Wandering is stopped as soon as either kind of item exists, before the kind is chosen.
		if (tryNumber < oldThreshold && allowPlayingItem) {
			if (ItemAnimationManager.HasNewItem () || ItemAnimationManager.HasOldItem ()) {
				if (wandering != null) {
					StopCoroutine (wandering);
				}
			} else {
				Invoke ("TryPlayItem", timeToRandomPlayObject);
				return;
			}

			donePlayingItem = false;
			// Example: a roll of 15 with a new item available plays a new item, while a roll of
			// 30, or 15 with only old items, plays an old one.
			if (tryNumber <= newThreshold && ItemAnimationManager.HasNewItem ()) {
				objToMoveTo = GetNewItemToPlay ();		
				MoveAndPlayItem ();		
			} else if (ItemAnimationManager.HasOldItem ()) {
				objToMoveTo = GetOldItemToPlay ();
				MoveAndPlayItem ();
			} else {
				// No item was found, so the idle state is restored and another attempt is
				// scheduled.
				donePlayingItem = true;
				wandering = null;
				Invoke ("TryPlayItem", timeToRandomPlayObject);
			}		
		} else {
			Invoke ("TryPlayItem", timeToRandomPlayObject);
		}
	}

	private void MoveAndPlayItem(){  
		// SelectMany starts PlayWithItem only once MoveCharacterToItem completes, and Subscribe
		// starts the chain.
		Observable.FromCoroutine (MoveCharacterToItem).SelectMany (PlayWithItem).Subscribe();
	}

	public static bool GetCameraBadge(){
		return showCameraBadge;
	}

	public static void SetCameraBadge(bool show){
		showCameraBadge = show;
	}

	/// <summary>
	/// Draws random indices 0 to 9 until one is bought and old; the loop ends only on a match, and
	/// TryPlayItem calls it only after ItemAnimationManager.HasOldItem returns true.
	/// </summary>
	private GameObject GetOldItemToPlay(){
		Item item = null;
		int index = -1;
		while (true) {
			index = Random.Range (0, 10);
			item = GameManager.itemArray [index];
			if (item.isBought() && item.IsOld()) {
				break;
			}
		}
		PlayingIndex = index;
		return ItemAnimationManager.GetItemGameObjectByIndex (PlayingIndex);
	}

	/// <summary>
	/// Same random search, for a bought item that is not old.
	/// </summary>
	private GameObject GetNewItemToPlay(){
		Item item = null;
		int index = -1;
		while (true) {
			index = Random.Range (0, 10);
			item = GameManager.itemArray [index];
			if (item.isBought() && !item.IsOld()) {
				break;
			}
		}
		PlayingIndex = index;
		return ItemAnimationManager.GetItemGameObjectByIndex (PlayingIndex);
	}

	private void ChangeDirectionAndMoving(){
		if (wandering != null || GameManager.isEnding) {
			return;
		}
		// Example with four path points: the legs go to children 0, 1, 2, 3, 0, and so on.
		wandering = StartCoroutine (MoveCharacterToObject (GameObject.Find ("MovingPath").transform.GetChild (index).gameObject));
		index++;
		if (index >= GameObject.Find ("MovingPath").transform.childCount) {
			index = 0;
		}
	}

	/// <summary>
	/// Makes the next leg head for the nearest path point rather than the next one in order.
	/// </summary>
	private void MoveToClosestPoint(){
		GameObject mObj = GetClosestPoint ();
		index = mObj.transform.GetSiblingIndex ();
	}

	private IEnumerator MoveCharacterToObject(GameObject mObj){
		if (animateWhileMoving == null) {
			animateWhileMoving = StartCoroutine (AnimateWhileMoving (mObj));
		}			
		Vector3 itemPos = mObj.transform.position;
		Rigidbody2D rigid = gameObject.transform.GetComponent<Rigidbody2D> ();

		float sqrRmeainingDistance = (gameObject.transform.position - itemPos).sqrMagnitude;
		// While DragUI reports a jump or a stop, the character holds still, but the distance is
		// still rechecked each frame.
		while (sqrRmeainingDistance > deltaPosition) {
			if (!DragUI.isJump && !DragUI.stopMoving) {
				Vector2 newPosition = Vector2.MoveTowards (gameObject.transform.position, itemPos, scale * inverseMoveTime * Time.deltaTime);
				rigid.MovePosition (newPosition);
			}
			sqrRmeainingDistance = (transform.position - itemPos).sqrMagnitude;	
			yield return null;
		}		
		// Clearing wandering lets the next Update start the following leg.
		wandering = null;
		StopCoroutine (animateWhileMoving);
		animateWhileMoving = null;
	}

	/// <summary>
	/// Runs until stopped from outside by the walking coroutines or PlayWithItem.
	/// </summary>
	public IEnumerator AnimateWhileMoving(GameObject mObj){
		Rect mRect = new Rect ();
		Vector2 size = new Vector2 ();
		Vector2 scale = new Vector2 ();

        switch (GameManager.GetActiveCharacter())
        {
            case 1:
                scale = new Vector2(0.57f, 0.57f);
                break;
            case 2:
                scale = new Vector2(0.52f, 0.52f);
                break;
            case 3:
                scale = new Vector2(0.57f, 0.57f);
                break;
            default:
                scale = new Vector2(0.57f, 0.57f);
                break;
        }
		movingSpriteArray = GetCurrentAnimArray(mObj);



        // The Image takes the first frame's pixel size, and preserveAspect keeps its proportions.
        GetComponent<Image> ().sprite = movingSpriteArray [0];
        mRect = GetComponent<Image> ().sprite.rect;
		size = new Vector2 (mRect.width, mRect.height);
		transform.localScale = scale;
		GetComponent <RectTransform> ().sizeDelta = size;
		GetComponent<Image> ().preserveAspect = true;

		int i = 0;
		while (true) {
			// While dragging, the shown frame is frozen, but i still advances every 0.5 seconds.
			if (!DragUI.isDragging && gameObject != null) {
				GetComponent<Image> ().sprite = movingSpriteArray [i];
			}
			i++;
			if (i >= movingSpriteArray.Length) {
				i = 0;
			}
			yield return new WaitForSeconds (animateSpeed);
		}
	}

	/// <summary>
	/// Records the target for ChangeDirectionAfterDragging and picks left-facing frames when the
	/// character stands right of the target, otherwise right-facing ones. Only characters 1 to 3
	/// get an array.
	/// </summary>
	private Sprite[] GetCurrentAnimArray(GameObject mObj){
		currentPlayingItem = mObj;
		Vector3 pos = mObj.transform.position;

		// The speaker's width is converted to world units: with 200 pixels and canvas scale 0.01,
		// character 1 aims 0.5 right of centre and the others about 0.67 left.
		if (mObj.name.Equals ("Speaker")) {
			float width = mObj.GetComponent<RectTransform> ().rect.width;
			float hscale = GameObject.Find("HomeCanvas").transform.localScale.x;
			width *= hscale;
			if (GameManager.GetActiveCharacter() == 1) {
				pos = new Vector3 (mObj.transform.position.x + width / 4, mObj.transform.position.y, 0f);
			} else {
				pos = new Vector3 (mObj.transform.position.x - width / 3, mObj.transform.position.y, 0f);
			}
		}

		Sprite[] spriteArray = null;
		if (transform.position.x > pos.x) {
            switch (GameManager.GetActiveCharacter())
            {
                case 1:
                    spriteArray = anim1L;
                    break;
                case 2:
                    spriteArray = anim2L;
                    break;
                case 3:
                    spriteArray = anim3L;
                    break;

            }
		} else {
            switch (GameManager.GetActiveCharacter())
            {
                case 1:
                    spriteArray = anim1R;
                    break;
                case 2:
                    spriteArray = anim2R;
                    break;
                case 3:
                    spriteArray = anim3R;
                    break;

            }

        }

		return spriteArray;
	}

	/// <summary>
	/// Same choice of direction for a position that the caller has already worked out.
	/// </summary>
	private Sprite[] GetCurrentAnimArray(GameObject mObj, Vector3 pos){
		currentPlayingItem = mObj;
		Sprite[] spriteArray = null;
		if (transform.position.x > pos.x) {
            switch (GameManager.GetActiveCharacter())
            {
                case 1:
                    spriteArray = anim1L;
                    break;
                case 2:
                    spriteArray = anim2L;
                    break;
                case 3:
                    spriteArray = anim3L;
                    break;

            }
        } else {
            switch (GameManager.GetActiveCharacter())
            {
                case 1:
                    spriteArray = anim1R;
                    break;
                case 2:
                    spriteArray = anim2R;
                    break;
                case 3:
                    spriteArray = anim3R;
                    break;

            }
        }
		return spriteArray;
	}

	public void ChangeDirectionAfterDragging(){
		if (currentPlayingItem != null) {
			movingSpriteArray = GetCurrentAnimArray (currentPlayingItem);
		}
	}

	/// <summary>
	/// The target comes from objToMoveTo, which TryPlayItem sets just before.
	/// </summary>
	private IEnumerator MoveCharacterToItem(){
		GameObject mObj = objToMoveTo;
        StopCoroutine(animateWhileMoving);
        animateWhileMoving = StartCoroutine(AnimateWhileMoving(mObj));

        // AnimateWhileMoving has already set movingSpriteArray on its first step; this call
        // overwrites it with the facing toward the offset speaker position.
        Vector3 itemPos = getItemPosition (mObj);

		Rigidbody2D rigid = gameObject.transform.GetComponent<Rigidbody2D> ();

		float sqrRmeainingDistance = (gameObject.transform.position - itemPos).sqrMagnitude;
		// Also ends when the game is ending; PlayWithItem then leaves its loop at once.
		while (sqrRmeainingDistance > deltaPosition && !GameManager.isEnding) {
			if (!DragUI.isJump && !DragUI.stopMoving) {
				Vector2 newPosition = Vector2.MoveTowards (gameObject.transform.position, itemPos, scale * inverseMoveTime * Time.deltaTime);
				rigid.MovePosition (newPosition);
			}
			sqrRmeainingDistance = (transform.position - itemPos).sqrMagnitude;	
			yield return null;				
		}				
	}

	/// <summary>
	/// Returns where the character should stand and, as a side effect, makes movingSpriteArray face
	/// that point.
	/// </summary>
	private Vector3 getItemPosition(GameObject mObj){
		if (mObj.name.Equals ("Speaker")) {
			float width = mObj.GetComponent<RectTransform> ().rect.width;
			float hscale = GameObject.Find("HomeCanvas").transform.localScale.x;
			width *= hscale;
			Vector3 pos;
			if (GameManager.GetActiveCharacter() == 1) {
				pos = new Vector3 (mObj.transform.position.x + width / 4, mObj.transform.position.y, 0f);
			} else {
				pos = new Vector3 (mObj.transform.position.x - width / 3, mObj.transform.position.y, 0f);
			}
			movingSpriteArray = GetCurrentAnimArray (mObj, pos);
			return pos;
		}
		movingSpriteArray = GetCurrentAnimArray(mObj);
		return mObj.transform.position;
	}

	/// <summary>
	/// The badge is shown only if the item isn't already in the album and the badge isn't already
	/// up.
	/// </summary>
	private void ShowCameraBadge(){
		Item item = GameManager.itemArray [PlayingIndex];
		if (item.AddedToAlbum ()) {
			return;
		}

		if (showCameraBadge) {
			return;
		}
		showCameraBadge = true;
		bottomMenu.showCameraBadge (showCameraBadge);
	}

	private void HideCameraBadge(){	
		if (!showCameraBadge) {
			return;
		}
		showCameraBadge = false;
		bottomMenu.showCameraBadge (showCameraBadge);
	}

	private IEnumerator PlayWithItem(){

		// Furniture scale restored after play, indexed by PlayingIndex in the same order as the
		// names below.
		Vector2[] oldLocalScale = new Vector2[] {

			new Vector2(0.65f, 0.65f), //Pillow
			new Vector2(0.65f, 0.65f), //Speaker
			new Vector2(1.24f, 1.24f), //Bear
			new Vector2(0.65f, 0.65f), //Horse
			new Vector2(0.65f, 0.65f), //Mirror
			new Vector2(0.63f, 0.63f), //Refrigerator
			new Vector2(1.07f, 1.07f), //Console
			new Vector2(0.65f, 0.65f), //Bed
			new Vector2(1.25f, 1.25f), //Furnace
			new Vector2(0.65f, 0.65f),  //Cleaner

		};


		// Scales of the animation object for characters 1, 2 and 3, in the same index order.
		Vector2[] localScale1 = new Vector2[] {
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.64f, 0.64f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.63f, 0.63f),
			new Vector2 (0.64f, 0.64f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.65f, 0.65f)
		};

		Vector2[] localScale2 = new Vector2[] {
			new Vector2 (0.6f, 0.6f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.62f, 0.62f),
			new Vector2 (0.63f, 0.63f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.65f, 0.65f)
		};

		Vector2[] localScale3 = new Vector2[] {
			new Vector2 (0.64f, 0.64f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.64f, 0.64f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.64f, 0.64f),
			new Vector2 (0.63f, 0.63f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.65f, 0.65f),
			new Vector2 (0.64f, 0.64f)
		};
			
		// Names appended to anim1, anim2 or anim3; character 2 at index 3 looks for
		// anim2HobbyHorse.
		string[] item = new string[] {
			"Pillow",
			"Speaker",
			"Bear",
			"HobbyHorse",
			"Mirror",
			"Refrigerator",
			"Console",
			"Bed",
			"Furnace",
			"Cleaner"
		};

		if (SaveData.IsFirstRun ()) {
			TutorialScript.tutorSteps [24] = true;
		}

		GameObject.Find ("ScreenshotButton").GetComponent<ScreenshotButton> ().showAlbum = true;

		SoundController objSECtr = GameObject.Find ("objSE").GetComponent<SoundController> ();
		if (objSECtr != null) { objSECtr.PlayFunitureEffect (); }

		ShowCameraBadge ();


		// The character and the furniture are hidden by scale while a separate object shows them
		// together.
		GameObject.Find ("Character").transform.localScale = new Vector3 (0f, 0f, 0f);
		objToMoveTo.transform.localScale = new Vector3 (0f, 0f, 0f);

		Sprite oldSprite = objToMoveTo.transform.GetComponent<Image> ().sprite;
		Sprite[] anim;
		GameObject mObj;

        switch (GameManager.GetActiveCharacter())
        {
            case 1:
                anim = objToMoveTo.transform.GetComponent<AnimationSprites>().animArray1;
                mObj = GameObject.Find("anim1" + item[PlayingIndex]);
                break;
            case 2:
                anim = objToMoveTo.transform.GetComponent<AnimationSprites>().animArray2;
                mObj = GameObject.Find("anim2" + item[PlayingIndex]);
                break;
            case 3:
                anim = objToMoveTo.transform.GetComponent<AnimationSprites>().animArray3;
                mObj = GameObject.Find("anim3" + item[PlayingIndex]);
                break;
            default:
                anim = objToMoveTo.transform.GetComponent<AnimationSprites>().animArray1;
                mObj = GameObject.Find("anim1" + item[PlayingIndex]);
                break;
        }


		Rect mRect = anim [0].rect;
		Vector2 mSize = new Vector2 (mRect.width, mRect.height);
		mObj.GetComponent<RectTransform> ().sizeDelta = mSize;

		mObj.transform.localScale = new Vector2 (0f, 0f);

        switch (GameManager.GetActiveCharacter())
        {
            case 1:
                mObj.transform.localScale = localScale1[PlayingIndex];
                break;
            case 2:
                mObj.transform.localScale = localScale2[PlayingIndex];
                break;
            case 3:
                mObj.transform.localScale = localScale3[PlayingIndex];
                break;
        }


		int size = anim.Length;
		int i = 0;
		// Frames cycle by i % size; with 150 steps and 4 frames, that is 37 full loops plus two
		// frames.
		while (i < PLAY_ITEM_INTERVAL || keepPlaying) {
			if (GameManager.isEnding) {
				break;
			}
			mObj.GetComponent<Image> ().sprite = anim [i % size];
			yield return new WaitForSeconds (0.2f);
			i++;
		}

		// Hides the animation object and restores the character's scale and the furniture's size
		// and scale.
		mObj.transform.localScale = new Vector3 (0f, 0f, 0f);

		donePlayingItem = true;	

		HideCameraBadge ();

        switch (GameManager.GetActiveCharacter())
        {
            case 1:
                GameObject.Find("Character").transform.localScale = new Vector2(0.57f, 0.57f);
                break;
            case 2:
                GameObject.Find("Character").transform.localScale = new Vector2(0.52f, 0.52f);
                break;
            case 3:
                GameObject.Find("Character").transform.localScale = new Vector2(0.57f, 0.57f);
                break;
        }


		donePlayingItem = true;
		mRect = oldSprite.rect;
		mSize = new Vector2 (mRect.width, mRect.height);
		objToMoveTo.GetComponent<RectTransform> ().sizeDelta = mSize;
		objToMoveTo.transform.localScale = oldLocalScale [PlayingIndex];
		GameObject.Find ("ScreenshotButton").GetComponent<ScreenshotButton> ().showAlbum = false;

		// Schedules the next attempt, then clears wandering and the walk animation so that
		// ChangeDirectionAndMoving starts at once toward the nearest point.
		Invoke ("TryPlayItem", timeToRandomPlayObject);

		MoveToClosestPoint ();
		wandering = null;
		StopCoroutine (animateWhileMoving);
		animateWhileMoving = null;
		ChangeDirectionAndMoving ();
	}

	/// <summary>
	/// Compares plain distances, which rank points just as squared ones would; MovingPath needs at
	/// least one child.
	/// </summary>
	private GameObject GetClosestPoint(){
		Transform bestTarget = null;
		float closestDistanceSqr = Mathf.Infinity;
		Vector3 currentPosition = transform.position;

		foreach (Transform point in GameObject.Find ("MovingPath").transform) {
			float dSqrToPoint = Vector3.Distance (point.position, currentPosition);
			if (dSqrToPoint < closestDistanceSqr) {
				bestTarget = point;
				closestDistanceSqr = dSqrToPoint;
			}
		}
		return bestTarget.gameObject;
	}

	public void MoveToCenter(){
		gameObject.transform.position = GameObject.Find ("CenterPoint").transform.position;
	}
}
