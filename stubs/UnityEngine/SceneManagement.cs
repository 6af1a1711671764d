// Stand-in for Unity's scene manager (not Unity itself): a load takes effect at the end of the
// frame, when the old scene's objects go and the host's builder of the named scene runs.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0 }

	public static class SceneManager
	{
		public static void LoadScene (string sceneName) { LoadScene (sceneName, LoadSceneMode.Single); }
		public static void LoadScene (string sceneName, LoadSceneMode mode)
		{
			Debug.Log ("LoadScene: " + sceneName);
			World.Current.sceneToLoad = sceneName;
		}
	}
}
