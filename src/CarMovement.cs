/*
 * Moves a sprite back and forth along x between distanceMin and distanceMax, turning it 180
 * degrees about y and switching between carSprites[0] and carSprites[1] at each end.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarMovement : MonoBehaviour
{

	public float distanceMin;
	public float distanceMax;
	private bool toRight = true;
	public float speed = 1f;
	public Sprite[] carSprites;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x >= distanceMax && toRight)
		{
			toRight = false;
			transform.Rotate(0f, 180f, 0f);
			gameObject.GetComponent<SpriteRenderer> ().sprite = carSprites [1];
		}

		if (transform.position.x <= distanceMin && !toRight)
		{
			toRight = true;
			transform.Rotate(0f, 180f, 0f);
			gameObject.GetComponent<SpriteRenderer> ().sprite = carSprites [0];
		}

		// Translate works in local space, so after the 180 degree turn the same right vector
		// carries the car toward negative world x.
		transform.Translate(Vector3.right * speed * Time.deltaTime);
	}

}
