// Stand-in for Unity's UI and events, not the real ones: only the members that the game's scripts and example/ call.
using UnityEngine.Events;

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {
		UnityAction calls;

		public void AddListener (UnityAction call) { calls += call; }
		public void Invoke () { calls?.Invoke (); }
	}
}

namespace UnityEngine.UI {

	public class Button : Behaviour {
		public bool interactable = true;
		public readonly UnityEvent onClick = new UnityEvent ();

		// What a pointer click does: fires onClick only on a shown, interactable button.
		public bool Press () {
			if (!gameObject.activeInHierarchy || !interactable) {
				return false;
			}
			onClick.Invoke ();
			return true;
		}
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Toggle : Behaviour {
		public bool isOn;
	}
}
