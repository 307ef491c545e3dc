using UnityEngine;

public class ExitPoint : MonoBehaviour {

	public GameObject player;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		float distanceOfHelper = Vector3.Distance(gameObject.transform.position, player.gameObject.transform.position);
		if (distanceOfHelper < 5f)
		{
			PlayUIController.instance.ReachExitPoint ();
			// Destroying itself means ReachExitPoint fires only once, on first coming within 5
			// units.
			Destroy (gameObject);
		}
	}
}
