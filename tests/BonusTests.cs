/*
 * Checks the timed bonuses: a Twitter share and a watched video both start one, switch the music
 * to ShareNBonus and raise the hearts per second from the base 10, to 50 for a share and 20 for a
 * video. The countdown test traces the timer from 180 down to zero and the once-a-day rule for
 * restarting it by share. Music and Scale look objects up by name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BonusTests : World
{
	static AudioSource Music { get { return Find<AudioSource> ("objBGM"); } }
	static Vector3 Scale (string name) { return GameObject.Find (name).transform.localScale; }

	[Fact]
	public void SharingOnTwitterStartsTheDailyBonus ()
	{
		AlbumPrefabs.Load ();
		Host.Tap ("ScreenshotButton");
		Host.Run (2f);
		Assert.Equal ("10/ 秒", TextOf ("HeartPerSecondText"));

		// Sharing with an image sends the screenshot path, opens a tweet intent and sets the bonus
		// to 180 seconds.
		Find<TwitterButton> ("SocialNetworkShareDialog/TwitterButton").OnTouch (true);
		Assert.Contains (Path.Combine (Application.persistentDataPath, "IineZombie_0_Screenshot.jpg"), SWorker.SocialWorker.Requests.Single ());
		Assert.StartsWith ("https://twitter.com/intent/tweet?", Host.OpenedURLs.Single ());
		Assert.Equal (180, SaveData.GetBonusTime ());
		Assert.Equal ("ShareNBonus", Music.clip.name);
		Assert.Equal (new Vector3 (0.65f, 0.65f, 0.65f), Scale ("AuraIcon"));
		// The new rate appears only after frames have run.
		Host.Run (0.1f);
		Assert.Equal ("50/ 秒", TextOf ("HeartPerSecondText"));

		// An empty image path still sends a request, marked "(no image)", and opens a second URL.
		Find<TwitterButton> ("SocialNetworkShareDialog/TwitterButton").OnTouchPostTweet ("");
		Assert.EndsWith ("(no image)", SWorker.SocialWorker.Requests[1]);
		Assert.Equal (2, Host.OpenedURLs.Length);

		// With no albumImage.png, sharing logs an error and sends nothing.
		Find<TwitterButton> ("SocialNetworkShareDialog/TwitterButton").OnTouch (false);
		Assert.Contains ("Error: " + Application.persistentDataPath + "//albumImage.png not exist", Debug.lines);
		Assert.Equal (2, SWorker.SocialWorker.Requests.Count);
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void WatchingAVideoDoublesHeartsForThreeMinutes ()
	{
		AlbumPrefabs.Load ();
		Host.Tap ("VideoButton");
		Host.Tap ("WatchVideoDialog/VideoAdButton");
		Host.Run (1f);
		// Music is muted while the ad plays and returns to 0.5 once the bonus starts.
		Assert.Equal (0f, Music.volume);
		Host.Run (5f);
		Assert.True (GameManager.videoBonusInEffect);
		Assert.Null (GameObject.Find ("WatchVideoDialog"));
		Assert.Equal ("ShareNBonus", Music.clip.name);
		Assert.Equal ("20/ 秒", TextOf ("HeartPerSecondText"));
		Host.Run (1f);
		Assert.Equal (0.5f, Music.volume);
		// During the bonus the VideoAds button takes no tap, its text is hidden and VideoButton
		// opens no dialog.
		Assert.False (Host.Tap ("VideoAds"));
		Assert.Equal (Vector3.zero, Scale ("VideoAdText"));
		Host.Tap ("VideoButton");
		Assert.Null (GameObject.Find ("WatchVideoDialog"));

		// After 180 seconds everything returns: BGM, a rate of 10, a hidden aura and a tappable
		// VideoAds button.
		Host.Run (180f);
		Assert.False (GameManager.videoBonusInEffect);
		Assert.Equal ("BGM", Music.clip.name);
		Assert.Equal ("10/ 秒", TextOf ("HeartPerSecondText"));
		Assert.Equal (Vector3.one, Scale ("VideoAdText"));
		Assert.Equal (Vector3.zero, Scale ("AuraIcon"));
		Assert.True (Host.Tap ("VideoAds"));
		Assert.NotNull (GameObject.Find ("WatchVideoDialog"));
		Assert.Empty (Debug.exceptions);
	}

	// The bonus counts down once a second from 180; sharing restarts it only once a day, a video
	// always; at zero (or on a breakup) it ends.
	[Fact]
	public void BonusTimeCountsDownAndEnds ()
	{
		AlbumPrefabs.Load ();
		TwitterButton twitter = Find<TwitterButton> ("TwitterButton");
		twitter.OnTouch (false);
		Host.Run (10f);
		// Ten seconds off 180 leaves about 170; 23 hours after the last bonus a share does not
		// restart it, but 25 hours after it does.
		Assert.InRange (SaveData.GetBonusTime (), 169, 171);
		TimeUtil.SaveLastTimeBonus (DateTime.Now.AddHours (-23));
		twitter.OnTouch (false);
		Assert.InRange (SaveData.GetBonusTime (), 169, 171);
		TimeUtil.SaveLastTimeBonus (DateTime.Now.AddHours (-25));
		twitter.OnTouch (false);
		Assert.Equal (180, SaveData.GetBonusTime ());

		// The flag makes a video bonus replace the share bonus and restart the timer, so 30
		// seconds later about 150 remain.
		AdfurikunMovieRewardUtility.addBonusTime = true;
		Host.Run (30f);
		Assert.True (GameManager.videoBonusInEffect && !GameManager.snsBonusInEffect);
		Assert.InRange (SaveData.GetBonusTime (), 150, 151);
		// Another 152 seconds runs the timer past zero, which ends the bonus.
		Host.Run (152f);
		Assert.False (GameManager.videoBonusInEffect);
		Assert.Equal (0f, Find<Image> ("HeartGeneratingEffect").color.a);

		TimeUtil.SaveLastTimeBonus (DateTime.Now.AddDays (-2));
		twitter.OnTouch (false);
		// A breakup ends a running share bonus at once and zeroes its time.
		GameManager.BreakUp (true);
		Assert.Equal (0, SaveData.GetBonusTime ());
		Assert.False (GameManager.snsBonusInEffect);
		Assert.Empty (Debug.exceptions);
	}
}
