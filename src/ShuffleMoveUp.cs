using UnityEngine;

public class ShuffleMoveUp : MonoBehaviour
{
	public float dir;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The target y is 10 * dir, so the sign of dir picks up or down.
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, 10 * dir, 0), 10 * Time.deltaTime);
		
		if (transform.position.y == 10 * dir) {
			Destroy (gameObject);
		}
		
	}
}
