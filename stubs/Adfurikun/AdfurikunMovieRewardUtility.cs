// Stand-in for the reward-video SDK's AdfurikunMovieRewardUtility, as the game's scripts call it. A
// plain stand-in: no ad service here. Whoever builds the scene puts it on the GameObject named
// "AdfurikunMovieRewardUtility". playMovieReward "plays" a video over a few seconds of game time
// and reports to the source object through SendMessage("MovieRewardCallback", ArrayList of
// (int)status, media id, ad name): StartPlaying (flgBGM set, so the game mutes its music),
// FinishedPlaying (addBonusTime set; the game clears it when it grants the bonus), then AdClose
// (flgBGM cleared). Each request is logged with Debug.Log and kept in Requests for the host.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus
	{
		NotPrepared,
		PrepareSuccess,
		StartPlaying,
		FinishedPlaying,
		FailedPlaying,
		AdClose
	}

	private const string MEDIA_ID = "stand-in";
	private const string AD_NAME = "stand-in video";
	private const float MOVIE_SECONDS = 5f;
	private const float CLOSE_SECONDS = 1f;

	/// <summary>
	/// Set when a video has been watched to the end; the game reads it and clears it.
	/// </summary>
	public static bool addBonusTime = false;

	/// <summary>
	/// True while a video plays; the game mutes its music while it is set.
	/// </summary>
	public static bool flgBGM = false;

	/// <summary>
	/// Not the SDK's: what was asked, in order, for the host to read.
	/// </summary>
	public static List<string> Requests = new List<string> ();

	private GameObject srcObject;
	private bool isPlaying = false;

	/// <summary>
	/// Only the last object set hears the callbacks.
	/// </summary>
	public void setMovieRewardSrcObject (GameObject obj) {
		srcObject = obj;
	}

	/// <summary>
	/// A call while a video is already playing is ignored.
	/// </summary>
	public void playMovieReward () {
		Requests.Add ("playMovieReward");
		if (isPlaying) {
			Debug.Log ("AdfurikunMovieRewardUtility: already playing");
			return;
		}
		Debug.Log ("AdfurikunMovieRewardUtility: playMovieReward");
		isPlaying = true;
		StartCoroutine (PlayMovie ());
	}

	private IEnumerator PlayMovie () {
		flgBGM = true;
		Report (ADF_MovieStatus.StartPlaying);
		yield return new WaitForSeconds (MOVIE_SECONDS);
		addBonusTime = true;
		Report (ADF_MovieStatus.FinishedPlaying);
		yield return new WaitForSeconds (CLOSE_SECONDS);
		flgBGM = false;
		isPlaying = false;
		Report (ADF_MovieStatus.AdClose);
	}

	private void Report (ADF_MovieStatus status) {
		Debug.Log ("AdfurikunMovieRewardUtility: " + status);
		if (srcObject != null) {
			srcObject.SendMessage ("MovieRewardCallback", new ArrayList { (int)status, MEDIA_ID, AD_NAME });
		}
	}
}
