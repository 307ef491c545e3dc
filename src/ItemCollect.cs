/*
 * Each frame it measures the distance to the player. Within 5 units it enables the grab button and
 * names this item as the one nearby. Between 5 and 10 units it disables the button.
 */
using UnityEngine;

public class ItemCollect : MonoBehaviour {

	public GameObject player;
	public string itemName;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		float distanceOfItem = Vector3.Distance(gameObject.transform.position, player.gameObject.transform.position);
		if (distanceOfItem < 5f) 
		{
			PlayUIController.instance.ActiveGrabBtn();
			PlayUIController.instance.nearItemName = itemName;
		}
		else if (distanceOfItem > 5f && distanceOfItem < 10f)
		{
			PlayUIController.instance.InactiveGrabBtn();
		}
	}

}
