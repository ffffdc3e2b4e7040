using UnityEngine;

public class ShuffleMove : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
				// Moves toward y 0 and z 0 at 10 units per second, keeping x.
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, 0, 0), 10 * Time.deltaTime);
				
		// MoveTowards lands exactly on its target, so this equality is eventually met.
		if (transform.position.y == 0) {
			Destroy (gameObject.GetComponent ("ShuffleMove"));
		}
		
	}
}
