using UnityEngine;
using UnityEngine.UI;

public class CongratParticlePosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the main camera every frame so the effect stays on screen.
		transform.position = Camera.main.transform.position;
	}
}
