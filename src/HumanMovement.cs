/*
 * Walks an object back and forth between xMin and xMax by local translation, rotating it 180
 * degrees about y at each end so local right points the other way.
 */
using UnityEngine;
using UnityEngine.UI;

public class HumanMovement : MonoBehaviour
{

	public float xMin;
	public float xMax;
	private bool toRight = true;
	public float speed = 0.5f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x >= xMax && toRight)
		{
			toRight = false;
			transform.Rotate(0f, 180f, 0f);
		}
		
		if (transform.position.x <= xMin && !toRight)
		{
			toRight = true;
			transform.Rotate(0f, 180f, 0f);
		}
		
		transform.Translate(Vector3.right * speed * Time.deltaTime);
	}
	
}
