// Plays the host's part that Unity's player would: loads "Home", runs the frame loop and takes typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Host {

	/// <summary>
	/// Printed after any line that names no known command, lacks an argument or has a number that
	/// float.Parse rejects.
	/// </summary>
	const string Commands = "commands: click NAME, move X Y, wait SECONDS, key NAME, show";

	public static void Main () {
		// Invariant culture makes float.Parse read "2.5" and ToString write dots whatever the
		// machine's locale, so commands and printed times look the same everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register ();
		SceneManager.LoadScene ("Home");
		string line;
		// Stops at the end of input, or once a script has called Application.Quit while handling a
		// command.
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null) {
			// Piped commands are written back so the output reads as a transcript.
			if (Console.IsInputRedirected) {
				Console.WriteLine ("> " + line);
			}
			Run (line);
		}
		if (Application.quitRequested) {
			Console.WriteLine ("quit");
		}
	}

	public static void Run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			// An empty line leaves words empty, so words[0] throws IndexOutOfRangeException; that,
			// a missing argument and a bad number are all caught and fall through to the usage
			// line.
			switch (words[0]) {
			case "click":
				if (!Click (words[1])) {
					Console.WriteLine (words[1] + " can't be clicked");
				}
				return;
			case "move":
				if (!Move (float.Parse (words[1]), float.Parse (words[2]))) {
					Console.WriteLine ("there is no player here");
				}
				return;
			case "wait":
				Wait (float.Parse (words[1]));
				return;
			case "key":
				// The key counts only during the next Frame, which clears Input.held, so a wait
				// must follow for any script to see it.
				Input.held.Add (words[1]);
				return;
			case "show":
				Show ();
				return;
			}
		} catch (FormatException) {
		} catch (IndexOutOfRangeException) {
		}
		Console.WriteLine (Commands);
	}

	// The shown object of that name, else the first one.
	public static GameObject Find (string name) {
		GameObject[] named = GameObject.all.Where (go => go.name == name).ToArray ();
		// Several scenes reuse names such as Home and Help, so a shown object wins over hidden
		// ones; with no match at all the result is null.
		return named.FirstOrDefault (go => go.activeInHierarchy) ?? named.FirstOrDefault ();
	}

	public static bool Click (string name) {
		Button button = Find (name)?.GetComponent<Button> ();
		return button != null && button.Press ();
	}

	// The player's own controls are not among the scripts: this puts the player there.
	public static bool Move (float x, float y) {
		GameObject player = Find ("Player");
		if (player != null) {
			player.transform.position = new Vector3 (x, y, 0f);
		}
		return player != null;
	}

	public static void Wait (float seconds) {
		// Runs whole 1/30 s frames, the count rounded: 0.1 s gives 3, 10.5 s gives 315, and
		// anything under 1/60 s gives none.
		for (int frame = 0; frame < Math.Round (seconds * 30f); frame++) {
			EngineLoop.Frame (1f / 30f);
		}
	}

	static void Show () {
		// Only roots start a walk; children are printed under them by the recursive overload, two
		// spaces deeper per level.
		foreach (GameObject root in GameObject.all.Where (go => go.transform.parent == null).ToArray ()) {
			Show (root.transform, "");
		}
		Console.WriteLine ("time " + Time.time.ToString ("0.00") + ", timeScale " + Time.timeScale);
		foreach (string key in new[] { "SOUND", "UNLOCK", "LEVEL", "BESTSCORE" }) {
			Console.WriteLine (key + " " + PlayerPrefs.GetInt (key, 0));
		}
	}

	static void Show (Transform transform, string indent) {
		GameObject go = transform.gameObject;
		// on or off is the object's own flag, not activeInHierarchy, and the position is in world
		// space.
		string line = indent + go.name + (go.activeSelf ? " on" : " off") + " at (" + transform.position.x.ToString ("0.##") + ", " + transform.position.y.ToString ("0.##") + ")";
		foreach (Component component in go.GetComponents<Component> ()) {
			line += component switch {
				Text label => " text \"" + label.text + "\"",
				Button button => button.interactable ? " button" : " button disabled",
				Toggle toggle => toggle.isOn ? " toggle on" : " toggle off",
				Image image => " image " + image.sprite?.name,
				SpriteRenderer renderer => " sprite " + renderer.sprite?.name,
				AudioSource audio => " audio " + audio.clip?.name + (audio.isPlaying ? " playing" : " stopped"),
				Camera camera => " size " + camera.orthographicSize,
				_ => ""
			};
		}
		Console.WriteLine (line);
		for (int i = 0; i < transform.childCount; i++) {
			Show (transform.GetChild (i), indent + "  ");
		}
	}
}
