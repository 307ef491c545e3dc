// Stand-in for Unity's scene loading, not the real one: the host registers how each scene is built.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

		// The current scene's objects go, the named one is built, then its scripts wake.
		public static void LoadScene (string sceneName) {
			foreach (GameObject go in GameObject.all) {
				go.destroyed = true;
			}
			GameObject.all.Clear ();
			EngineLoop.loading = true;
			scenes[sceneName] ();
			EngineLoop.loading = false;
			EngineLoop.Wake ();
		}
	}
}
