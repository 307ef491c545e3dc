using UnityEngine;

public class C4Set : MonoBehaviour {

	public GameObject player;
	public string itemName;

	// Update is called once per frame
	void Update () {
		float distanceOfSite = Vector3.Distance(gameObject.transform.position, player.gameObject.transform.position);
		// Under 5 units this enables the plant button and names this site. Between 5 and 10 it disables it.
		if (distanceOfSite < 5f) 
		{
			PlayUIController.instance.ActiveC4Btn();
			PlayUIController.instance.c4ItemName = itemName;
		}
		else if (distanceOfSite > 5f && distanceOfSite < 10f)
		{
			PlayUIController.instance.InactiveC4Btn();
		}
	}

}
