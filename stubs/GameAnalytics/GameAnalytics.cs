// Stand-in for the game analytics SDK's namespace (GameAnalyticsSDK). Five scripts import it and
// call nothing in it; a namespace needs a type in it to be imported, so this marker is all there
// is. No analytics service here.
namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
	}
}
