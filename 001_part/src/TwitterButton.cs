/*
 * Shares the game to Twitter. OnTouch and OnTouchPostTweet post fixed text through SocialWorker,
 * adding an image file from the app data path when one exists; OnResult opens the web intent page
 * when native sharing is not available. A separate OAuth path stores the request token, exchanges
 * the entered PIN for an access token, saves that token to PlayerPrefs and reloads it at Start.
 * The static token fields are shared by every instance and used by the upload and tweet
 * coroutines.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using Twitter;
using SWorker;

public class TwitterButton : MonoBehaviour {
	/// <summary>
	/// PlayerPrefs keys written by OnAccessTokenCallback and read back by LoadTwitterUserInfo;
	/// changing them loses a saved login.
	/// </summary>
	private const string PLAYER_PREFS_TWITTER_USER_ID = "TwitterUserID";
	private const string PLAYER_PREFS_TWITTER_USER_SCREEN_NAME = "TwitterUserScreenName";
	private const string PLAYER_PREFS_TWITTER_USER_TOKEN = "TwitterUserToken";
	private const string PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET = "TwitterUserTokenSecret";
	public string CONSUMER_KEY;
	public string CONSUMER_SECRET;

	/// <summary>
	/// Static, so the values persist across instances. m_RequestTokenResponse is set only in
	/// OnRequestTokenCallback and must be set before VerifyPIN reads its Token.
	/// </summary>
	private static RequestTokenResponse m_RequestTokenResponse;
	private static AccessTokenResponse m_AccessTokenResponse;

	private string m_PIN = "Please enter your PIN here.";
	private string m_Tweet = "Please enter your tweet here.";

	private bool grab = false;
	public bool disableBonus;

	void Start() {
		LoadTwitterUserInfo();
	}

	public void OnTouch(bool isScreenCapture) {
		//Tweet SE
		SoundController SE = GameObject.Find ("objSE").GetComponent<SoundController>();
		if(SE != null)
			SE.OtherEffect ();

		// Runs on every touch unless disableBonus is set.
		if(!disableBonus)
			SaveData.AddBonusTimeOnceADay ();

		string fileName;
		if (isScreenCapture) {
			fileName = GameManager.screenshotName;
		} else {
			fileName = GameManager.albumFileName;
		}

		byte[] fileData;
		string filePath = GameManager.applicationDataPath + "/" + fileName;
		Debug.Log ("Filepath: " + filePath);
		// A read failure is only logged; whether to post is decided by the File.Exists check that
		// follows.
		try {
			fileData = File.ReadAllBytes (filePath);
		} catch (System.Exception ex) {
			Debug.Log(ex.Message);
		}
		if (File.Exists (filePath)) {
			// SocialWorker reports the outcome through OnResult, which falls back to the browser
			// when native sharing is not available.
			SocialWorker.PostTwitter ("イイネ中毒のゾンビを育ててるんだけど...かわいすぎる！笑", "このゲーム→ https://game.example/share", filePath, OnResult);
		} else {
			Debug.Log ("Error: " + filePath + " not exist");
		}
	}

	public void OnTouchPostTweet(string content) {
		// Posts the same fixed text as OnTouch, with no image attached.
		SocialWorker.PostTwitter ("イイネ中毒のゾンビを育ててるんだけど...かわいすぎる！笑", "このゲーム→ https://game.example/share", null, OnResult);
	}

	private void PostTweet(string content)
	{
		StartCoroutine(IEPostTweet(content));
	}

	IEnumerator IEPostTweet(string content)
	{
		// Uses m_AccessTokenResponse, so the token must already have been loaded at Start or saved
		// by OnAccessTokenCallback.
		CoroutineWithData cd = new CoroutineWithData(this, API.PostTweet(content, CONSUMER_KEY, CONSUMER_SECRET, m_AccessTokenResponse, OnPostTweet, null));
		yield return cd.coroutine;
	}

	public void OnVerifyPIN()
	{
		string PIN = GameObject.Find("TwitterPINInputField").GetComponent<InputField>().text;
		StartCoroutine(VerifyPIN(PIN));
	}

	private void CaptureAndSendImage(bool isScreenCapture)
	{
		Texture2D tex = new Texture2D(20, 20);
		string fileName = null;
		if (isScreenCapture) {
				fileName = GameManager.screenshotName;
		} else 
		{
			fileName = GameManager.albumFileName;
		}

		StartCoroutine (UploadImage (tex, fileName));
	}

	IEnumerator VerifyPIN(string m_PIN)
	{
		// The m_PIN parameter hides the field of the same name, so the value passed in from
		// OnVerifyPIN is the one used.
		CoroutineWithData cd = new CoroutineWithData(this, API.GetAccessToken(CONSUMER_KEY, CONSUMER_SECRET, m_RequestTokenResponse.Token, m_PIN, OnAccessTokenCallback));
		yield return cd.coroutine;
	}

	IEnumerator UploadImage(Texture2D tex, string fileName) {
		yield return new WaitForSeconds (1);
		Debug.Log ("GameManager: applicationDatapath " + GameManager.applicationDataPath);

		//setup file path to share
		string filePath = GameManager.applicationDataPath + "/" + fileName;

		Debug.Log ("Filepath: " + filePath);
		byte[] fileData;
		try {
			fileData = File.ReadAllBytes (filePath);
		} catch (System.Exception e) {
			Debug.Log (e.Message);
		}
		if (File.Exists (filePath)) {
			fileData = System.IO.File.ReadAllBytes (filePath);
			// The incoming texture is destroyed and replaced. LoadImage resizes the new 2x2
			// texture to the decoded image's dimensions.
			Destroy (tex);
			tex = new Texture2D (2, 2);
			tex.LoadImage (fileData);
			Debug.Log (("Length of data: " + fileData.Length));
			CoroutineWithData cd = new CoroutineWithData (this, API.UploadImage (tex, CONSUMER_KEY, CONSUMER_SECRET, 
				m_AccessTokenResponse.Token, m_AccessTokenResponse.TokenSecret, m_AccessTokenResponse, OnPostTweet));
			yield return cd.coroutine;
			Destroy (tex);
			Debug.Log((string)"result is " + cd.result);
			// The upload result is converted to text and passed both in the tweet body and as the
			// last PostTweet argument.
			string result = cd.result.ToString();
			cd = new CoroutineWithData(this, API.PostTweet("Test twitter " + result, CONSUMER_KEY, CONSUMER_SECRET, m_AccessTokenResponse, OnPostTweet, result));
			yield return cd.coroutine;
		} else {
			Debug.Log (filePath + ": No screenshot found");
		}
	}

	private void LoadTwitterUserInfo()
	{
		// A fresh token object is created on every call. PlayerPrefs.GetString returns an empty
		// string for a missing key, and the success log appears only when all four fields are
		// non-empty.
		m_AccessTokenResponse = new AccessTokenResponse();

		m_AccessTokenResponse.UserId = PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_ID);
		m_AccessTokenResponse.ScreenName = PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_SCREEN_NAME);
		m_AccessTokenResponse.Token = PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_TOKEN);
		m_AccessTokenResponse.TokenSecret = PlayerPrefs.GetString(PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET);

		if (string.IsNullOrEmpty(m_AccessTokenResponse.UserId) == false &&
			string.IsNullOrEmpty(m_AccessTokenResponse.ScreenName) == false &&
			string.IsNullOrEmpty(m_AccessTokenResponse.Token) == false &&
			string.IsNullOrEmpty(m_AccessTokenResponse.TokenSecret) == false)
		{
			// if all user info exist
			string log = "LoadTwitterUserInfo - succeeded";
			log += "\n    UserId : " + m_AccessTokenResponse.UserId;
			log += "\n    ScreenName : " + m_AccessTokenResponse.ScreenName;
			Debug.Log(log);
		}
	}

	private void OnRequestTokenCallback(bool success, RequestTokenResponse response)
	{
		if (success)
		{
			string log = "OnRequestTokenCallback - succeeded";
			print(log);

			// Kept for VerifyPIN, which sends its Token together with the user's PIN; the
			// authorization page opened next is where the user obtains that PIN.
			m_RequestTokenResponse = response;

			API.OpenAuthorizationPage(response.Token);
		}
		else
		{
			print("OnRequestTokenCallback - failed.");
		}
	}

	private void OnAccessTokenCallback(bool success, AccessTokenResponse response)
	{
		if (success)
		{
			string log = "OnAccessTokenCallback - succeeded";
			log += "\n    UserId : " + response.UserId;
			log += "\n    ScreenName : " + response.ScreenName;
			print(log);

			// Save the access token information for logged user.
			m_AccessTokenResponse = response;

			// All four fields are saved so that LoadTwitterUserInfo can restore the login on the
			// next Start.
			PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_ID, response.UserId);
			PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_SCREEN_NAME, response.ScreenName);
			PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_TOKEN, response.Token);
			PlayerPrefs.SetString(PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET, response.TokenSecret);
		}
		else
		{
			print("OnAccessTokenCallback - failed.");
		}
	}

	private void OnPostTweet (bool success)
	{
		print("OnPostTweet - " + (success ? "succedded." : "failed."));
	}

	public void OnResult(SocialWorkerResult res)
	{
		// Success and Error only log; NotAvailable opens the web intent page instead.
		switch (res) {
		case SocialWorkerResult.Success:
			Debug.Log ("Result : Success");
			break;

		case SocialWorkerResult.NotAvailable:
			ShareTwitterViaBrowser ();
			break;

		case SocialWorkerResult.Error:
			Debug.Log ("Result : Error");
			break;
		}
	}

	public void ShareTwitterViaBrowser(){
		string url = "https://twitter.com/intent/tweet?&text={0}";
		// EscapeURL percent-encodes the text, including the newline and the Japanese characters,
		// before it fills {0}.
		string twitterLink =  string.Format (url, WWW.EscapeURL ("イイネ中毒のゾンビを育ててるんだけど...かわいすぎる！笑\nこのゲーム→ https://game.example/share"));
		Application.OpenURL (twitterLink);
		Debug.Log ("ShareTwitterViaBrowser");
	}
}
