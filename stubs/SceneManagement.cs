// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): a load takes effect before the
// next frame, destroys every object not kept by DontDestroyOnLoad and raises sceneLoaded, on which
// the host lays that scene's objects. The build's scene names are Host.scenes.
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		static Scene active;
		static int? pending;
		public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }
		public static void LoadScene(string sceneName) { pending = System.Array.IndexOf(Host.scenes, sceneName); }

		internal static void Apply()
		{
			if (pending == null) return;
			int index = pending.Value;
			pending = null;
			foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.keep).ToList()) g.Destroy();
			active = new Scene { name = Host.scenes[index], buildIndex = index };
			if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
		}

		internal static void Reset()
		{
			active = new Scene { name = Host.scenes.FirstOrDefault(), buildIndex = 0 };
			pending = null;
			sceneLoaded = null;
		}
	}
}
