/*
 * Splash stays for about two seconds and logs the login event, then opens character selection on a
 * first launch, or home with a GameManager once a character is saved.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : World
{
	[Fact]
	public void FirstLaunchChoosesACharacterThenTheNextGoesHome ()
	{
		Host.LoadScene ("Splash");
		Host.Run (1.9f);
		Assert.NotNull (GameObject.Find ("SplashScreen"));
		Host.Run (0.2f);
		Assert.NotNull (GameObject.Find ("SelectCharacter"));
		Assert.Contains (Firebase.Analytics.FirebaseAnalytics.EventLogin, Firebase.Analytics.FirebaseAnalytics.LoggedEvents);

		GameManager.SetActiveCharacter (1);
		Host.LoadScene ("Splash");
		Host.Run (2.1f);
		Assert.NotNull (GameObject.Find ("GameManager"));
		Assert.Empty (Debug.exceptions);
	}
}
