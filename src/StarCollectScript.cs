using UnityEngine;

public class StarCollectScript : MonoBehaviour
{
	/// <summary>
	/// step is static, so all instances share one counter and each one advances it every frame.
	/// </summary>
	public static int step = 0;

    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        // Rises 6 units/s while the counter climbs to 100, then jumps to (0, 40, -5) and starts
        // over.
        if (step < 100)
        {
            step++;
            transform.Translate(Vector3.up * 6 * Time.deltaTime);

            if (step >= 100)
            {
                step = 0;
                transform.position = new Vector3(0, 40, -5);
            }
        } 
        
    }



}
