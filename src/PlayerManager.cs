/*
 * GunFire shows the gunFire object, and a coroutine hides it 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class PlayerManager : MonoBehaviour {

	public GameObject gunFire;

	public void GunFire ()
	{
		gunFire.SetActive(true);
		StartCoroutine(HideGunFire());
	}

	IEnumerator HideGunFire ()
	{
		yield return new WaitForSeconds (0.2f);
		gunFire.SetActive(false);
	}

}
