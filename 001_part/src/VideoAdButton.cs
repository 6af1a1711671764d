/*
 * Connects a button to the Adfurikun movie reward utility. Awake finds the utility object, keeps
 * it in a static field and registers this object with it; ClickVideoAd plays the movie.
 * MovieRewardCallback receives status data as an ArrayList and logs one message for each known
 * status.
 */
using UnityEngine;
using System.Collections;

public class VideoAdButton : MonoBehaviour {

	/// <summary>
	/// Shared by all instances; each Awake reassigns it and registers its own game object.
	/// </summary>
	static AdfurikunMovieRewardUtility rewardUtility;

	void Awake () {
		GameObject utility = GameObject.Find ("AdfurikunMovieRewardUtility");
		rewardUtility = utility.GetComponent<AdfurikunMovieRewardUtility>();
		rewardUtility.setMovieRewardSrcObject( gameObject );
	}
    
	public void ClickVideoAd () {
		rewardUtility.playMovieReward ();
	}

	void MovieRewardCallback( ArrayList vars ){
		// vars is read as the status int, the media id and the name at indices 0 to 2; any other
		// layout makes these casts throw.
		int             reward_status = (int)vars[0];
		string          reward_mid    = (string)vars[1];
		string          reward_name   = (string)vars[2];
		AdfurikunMovieRewardUtility rewardUtility = GameObject.Find("AdfurikunMovieRewardUtility").GetComponent<AdfurikunMovieRewardUtility>();
		AdfurikunMovieRewardUtility.ADF_MovieStatus reward_type = (AdfurikunMovieRewardUtility.ADF_MovieStatus)reward_status;
		switch (reward_type)
		{
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared:
			// 準備が未完了
			Debug.Log(string.Empty + reward_mid + ":準備が未完了 - ADF_MovieStatus.NotPrepared");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess:
			// 準備完了(リワードコールバック登録前にも発生しうります)
			Debug.Log(string.Empty + reward_mid + ":準備完了 - ADF_MovieStatus.PrepareSuccess");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
			// 再生開始
			Debug.Log(string.Empty + reward_mid + ":再生開始(" + reward_name + ") - ADF_MovieStatus.StartPlaying");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
			// 再生完了
			Debug.Log(string.Empty + reward_mid + ":再生完了 - ADF_MovieStatus.FinishedPlaying");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
			// 再生失敗
			Debug.Log(string.Empty + reward_mid + ":再生失敗 - ADF_MovieStatus.FailedPlaying");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose:
			// 動画を閉じた
			Debug.Log(string.Empty + reward_mid + ":動画を閉じた - ADF_MovieStatus.AdClose");
			break;
		// Unrecognised statuses return without logging.
		default:
			return;
		}
	}
}
