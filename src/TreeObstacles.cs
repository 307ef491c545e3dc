/*
 * Enables the BoxCollider2D on each TreeSteps-tagged object only when that object lies at least
 * 0.6 units below the player, so the player passes up through the steps and lands on them from
 * above.
 */
using UnityEngine;

public class TreeObstacles : MonoBehaviour {

	public GameObject player;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		GameObject[] ObjTreeStep = GameObject.FindGameObjectsWithTag ("TreeSteps");
		
		for (int i = 0; i < ObjTreeStep.Length; i++)
		{
			ObjTreeStep[i].GetComponent<BoxCollider2D>().enabled = false;
			if (ObjTreeStep[i].transform.position.y <= player.transform.position.y - 0.6f)
			{
				ObjTreeStep[i].GetComponent<BoxCollider2D>().enabled = true;
			}
		}
	}
}
