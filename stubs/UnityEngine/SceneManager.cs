// Stands in for the Unity engine: scene loads by name.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
		public static void LoadScene (string sceneName)
		{
				Application.LoadLevel (sceneName);
		}
}
