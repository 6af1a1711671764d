// Stand-in for the Twitter sign-in and posting library (namespace Twitter), as the game's scripts
// call it. A plain stand-in: no service here, so each coroutine logs what was asked, keeps it in
// API.Requests for the host to read, and calls back a failure. OpenAuthorizationPage opens its
// page through Application.OpenURL.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Twitter
{
	public class RequestTokenResponse
	{
		public string Token;
	}

	public class AccessTokenResponse
	{
		public string Token;
		public string TokenSecret;
		public string UserId;
		public string ScreenName;
	}

	public static class API
	{
		private const string AUTHORIZATION_URL = "https://api.twitter.com/oauth/authorize?oauth_token={0}";

		/// <summary>
		/// Not the library's: what was asked, in order, for the host to read.
		/// </summary>
		public static List<string> Requests = new List<string> ();

		public static IEnumerator GetAccessToken (string consumerKey, string consumerSecret, string requestToken, string pin,
			Action<bool, AccessTokenResponse> callback) {
			Ask ("GetAccessToken " + requestToken + " " + pin);
			Debug.Log ("Twitter.API: no service here, calling back a failure");
			callback (false, null);
			yield break;
		}

		public static IEnumerator PostTweet (string text, string consumerKey, string consumerSecret, AccessTokenResponse response,
			Action<bool> callback, string mediaId) {
			Ask ("PostTweet " + text + " " + (mediaId ?? "(no media)"));
			Debug.Log ("Twitter.API: no service here, calling back a failure");
			callback (false);
			yield break;
		}

		public static IEnumerator UploadImage (Texture2D image, string consumerKey, string consumerSecret, string token, string tokenSecret,
			AccessTokenResponse response, Action<bool> callback) {
			Ask ("UploadImage");
			Debug.Log ("Twitter.API: no service here, calling back a failure");
			callback (false);
			yield break;
		}

		public static void OpenAuthorizationPage (string requestToken) {
			Ask ("OpenAuthorizationPage " + requestToken);
			Application.OpenURL (string.Format (AUTHORIZATION_URL, requestToken));
		}

		private static void Ask (string what) {
			Requests.Add (what);
			Debug.Log ("Twitter.API: " + what);
		}
	}
}
