/*
 * Slides a message panel with a random character line down from the top of the home screen on a
 * timer, then back up. Start loads three character records from JSON in Resources, shifts TopPanel
 * and the heart effect up by the scaled panel height, records that Y as the resting point and
 * schedules ShowMessage. ShowMessage fills the title, icon and text, then chains slide-down, wait
 * and slide-up with UniRx; the slide coroutines share temp, originalYPos, messagePanelHeight and
 * isDown. Update and CloseMessage force a faster slide-up when the overlay canvas gains another
 * child.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;
using UniRx;

public class TopPanelControl : MonoBehaviour {
	public Sprite omochi;
	public Sprite potechi;
	public Sprite kana;

	private float messagePanelHeight;
	private GameObject temp = null;
	private GameObject overlayCanvas;
	public bool isDown = false;	//message down or not
	private Coroutine slideMessageUp = null;
	private float originalYPos;

	private Character cKana;
	private Character cPotechi;
	private Character cOmochi;

	/// <summary>
	/// World units moved per frame by SlideMessageUp: the normal speed for the timed close, the
	/// fast speed for CloseMessage.
	/// </summary>
	private int SLIDE_NORMAL_SPEED = 5;
	private int SLIDE_FAST_SPEED = 25;

	void Start () {
		//init data from json
		TextAsset targetFile = Resources.Load(Path.Combine ("Texts", "Kana")) as TextAsset;
		cKana = JsonUtility.FromJson<Character>(targetFile.text);
		targetFile = Resources.Load(Path.Combine ("Texts", "Potechi")) as TextAsset;
		cPotechi = JsonUtility.FromJson<Character>(targetFile.text);
		targetFile = Resources.Load(Path.Combine ("Texts", "Omochi")) as TextAsset;
		cOmochi = JsonUtility.FromJson<Character>(targetFile.text);

		//resize messagePanel's height by scalex
		float scalex = GameObject.Find ("HomeCanvas").transform.localScale.x;	//scale factor
		// Rect height is in canvas units; multiplying it by the canvas scale converts it to the
		// world units used by transform.position below.
		messagePanelHeight = GameObject.Find("MessagePanel").GetComponent<RectTransform>().rect.height;
		messagePanelHeight = messagePanelHeight * scalex;
		//adjust topPanel's position by the panel height
		temp = GameObject.Find ("TopPanel");
		// TopPanel starts one panel height above its layout position, and SlideMessageDown lowers
		// it by about that much.
		temp.transform.position = new Vector2(temp.transform.position.x, temp.transform.position.y + messagePanelHeight);

		//adjust effect's position
		GameObject effect = GameObject.Find("HeartGeneratingEffect");
		effect.transform.position = new Vector2(effect.transform.position.x, effect.transform.position.y + messagePanelHeight);

		// Taken after the shift, so originalYPos is the raised resting point that SlideMessageUp
		// returns to. The repeat period below adds the close and sliding intervals to the show
		// interval, so each cycle allows for showing, waiting and sliding.
		originalYPos = temp.transform.position.y;

		//player will get message from chara periodically
		InvokeRepeating ("ShowMessage", GameManager.SHOW_MESSAGE_INTERVAL, GameManager.SHOW_MESSAGE_INTERVAL + GameManager.CLOSE_MESSAGE_INTERVAL + GameManager.SLIDING_MESSAGE_INTERVAL);

		//use show message
		overlayCanvas = GameObject.Find ("OverlayCanvas");
	}
	
	// Update is called once per frame
	void Update () {
		// More than one child on OverlayCanvas is the same test ShowMessage uses to skip. While
		// the panel is down, this calls CloseMessage every frame, and that method's own guard
		// keeps it to one coroutine.
		if (overlayCanvas.transform.childCount > 1 && isDown) {
			CloseMessage ();
		}

		//if game ends, cancel invoking
		if (GameManager.isEnding) {
			// CancelInvoke with no arguments stops all pending Invoke calls on this component,
			// ending the ShowMessage schedule; it runs again on every frame while isEnding stays
			// true.
			this.CancelInvoke ();
		}
	}

	//show message
	private void ShowMessage() {
		int idx;
		string content = string.Empty;
		//no message at level 0, or user is not at home screen, or while tutorial
		if (GameManager.totalBoughtItems < 1 ||	//level 0
		    SaveData.IsFirstRun () || //tutorial
		    overlayCanvas.transform.childCount > 1) {
			// A skipped call still uses up its slot; the next attempt comes one full repeat period
			// later.
			Debug.Log ("No message at level 0, or user is not at home screen, or while tutorial");
			return;
		}

		SoundController SE = GameObject.Find ("objSE").GetComponent<SoundController>();
		if(SE != null)
			SE.SlideDownEffect ();

		//get char name
		switch (GameManager.GetActiveCharacter ()) {
		// Active character 1, 2 and 3 select Omochi, Potechi and Kana; any other value falls back
		// to Omochi.
		case 1:
			GameObject.Find ("MessageTitle").GetComponent<Text> ().text = cOmochi.name;
			GameObject.Find ("MessageIcon").GetComponent<Image> ().sprite = omochi;
			break;
		case 2:
			GameObject.Find ("MessageTitle").GetComponent<Text> ().text = cPotechi.name;
			GameObject.Find ("MessageIcon").GetComponent<Image> ().sprite = potechi;
			break;
		case 3:
			GameObject.Find ("MessageTitle").GetComponent<Text> ().text = cKana.name;
			GameObject.Find ("MessageIcon").GetComponent<Image> ().sprite = kana;
			break;
		default://Omochi
			GameObject.Find ("MessageTitle").GetComponent<Text> ().text = cOmochi.name;
			GameObject.Find ("MessageIcon").GetComponent<Image> ().sprite = omochi;
			break;
		}

		//get random message from 0~4 and random char message from 1~9
		idx= Random.Range (0,5);
		// Random.Range with ints excludes the upper bound, so idx is 0–4 and chara is 1–9.
		// Conversation index 0 is never picked, and the list needs at least ten entries.
		int chara = Random.Range (1,10);
		switch(idx) {
		case 0:
			content = GameManager.current.conversation [chara].c1;
			break;
		case 1:
			content = GameManager.current.conversation [chara].c2;
			break;
		case 2:
			content = GameManager.current.conversation [chara].c3;
			break;
		case 3:
			content = GameManager.current.conversation [chara].c4;
			break;
		case 4:
			content = GameManager.current.conversation [chara].c5;
			break;
		}

		//隠しボーナスメッセージ@で始まる場合に@を消して強調する
		if (content.StartsWith ("@")) {
			// Substring(4) drops the first four characters, not just the @, and TrimStart with an
			// empty array strips leading whitespace. Example: "@abc hello" becomes a blue @ and
			// the player name, a newline, then "hello".
			content = "<color=#4097FFFF>@" + SaveData.LoadPlayerName () + "</color>\n" + content.Substring (4).TrimStart (new char[0]);
		}

		//format message
		GameObject.Find ("MessageContent").GetComponent<Text> ().text = content;

		//show message panel by sliding down
		Observable.FromCoroutine(SlideMessageDown)
			.SelectMany(WaitFor5Seconds)
			.SelectMany(SlideMessageUp(SLIDE_NORMAL_SPEED))
			.Subscribe();
	}

	/// <summary>
	/// Lowers TopPanel 5 units per frame and moves the rate button and heart effect with it only
	/// when their scale is nonzero. The loop stops once Y is no more than originalYPos - height +
	/// 5. Example: with original 500 and height 100, the steps run 495…405 and stop at 405.
	/// </summary>
	private IEnumerator SlideMessageDown() {

		GameObject rateButton = GameObject.Find ("RateAppButton");
		GameObject heartGeneratingEffect = GameObject.Find ("HeartGeneratingEffect");

		float delta = 0f;
		while (temp.transform.position.y > originalYPos - messagePanelHeight + 5) {
			delta = delta + 5;
			temp.transform.position = new Vector2(temp.transform.position.x, temp.transform.position.y - 5);

			if (rateButton != null && rateButton.transform.localScale != Vector3.zero) {
				rateButton.transform.position = new Vector2(rateButton.transform.position.x, rateButton.transform.position.y - 5);
			}
			if (heartGeneratingEffect != null && heartGeneratingEffect.transform.localScale != Vector3.zero) {
				heartGeneratingEffect.transform.position = new Vector2(heartGeneratingEffect.transform.position.x, heartGeneratingEffect.transform.position.y - 5);
			}

			yield return null;
		}

		// Set only after the slide finishes; SlideMessageUp does nothing while it is false.
		isDown = true;
	}

	//wait before closing message
	private IEnumerator WaitFor5Seconds(){
		// Waits CLOSE_MESSAGE_INTERVAL seconds.
		yield return new WaitForSeconds (GameManager.CLOSE_MESSAGE_INTERVAL);
	}

	//close message by sliding up
	private IEnumerator SlideMessageUp(int speed) {

		// If the panel is not down, this yields one frame and ends without moving anything, so a
		// close request made before the slide-down finishes has no effect.
		if (!isDown) {
			yield return null;
		} else {
			GameObject rateButton = GameObject.Find ("RateAppButton");
			GameObject heartGeneratingEffect = GameObject.Find ("HeartGeneratingEffect");
			while (temp.transform.position.y < originalYPos) {
				//if beyond original pos, then up to original
				float up = ((temp.transform.position.y + speed) > originalYPos) ? (originalYPos - temp.transform.position.y) : speed;
				temp.transform.position = new Vector2(temp.transform.position.x, temp.transform.position.y + up);

				// The followers move by the same up amount as TopPanel, so they return to where
				// they were before the slide-down if their scale has not changed in between.
				if (rateButton != null && rateButton.transform.localScale != Vector3.zero) {
					rateButton.transform.position = new Vector2(rateButton.transform.position.x, rateButton.transform.position.y + up);
				}
				if (heartGeneratingEffect != null && heartGeneratingEffect.transform.localScale != Vector3.zero) {
					heartGeneratingEffect.transform.position = new Vector2(heartGeneratingEffect.transform.position.x, heartGeneratingEffect.transform.position.y + up);
				}
		
				yield return null;
			}

			isDown = false;
			// Clearing the handle lets CloseMessage start another fast slide later. The timed
			// slide-up from ShowMessage never stores a handle, so CloseMessage may run alongside
			// it.
			slideMessageUp = null;
		}
	}

	//close message faster
	public void CloseMessage() {
		// This guard keeps Update's per-frame calls from stacking several fast slide-ups.
		if (slideMessageUp == null) {
			slideMessageUp = StartCoroutine (SlideMessageUp (SLIDE_FAST_SPEED));
		}
	}
}
