/*
 * Each frame turns this object toward target by at most speed radians per second, with a red debug
 * ray showing the new facing.
 */
using UnityEngine;

public class Test2 : MonoBehaviour {

	public Transform target;
	public float speed;
	
	void Update()
	{

		Vector3 relativePos = target.position - transform.position;
		
		// the second argument, upwards, defaults to Vector3.up
		float step = speed * Time.deltaTime;
		Vector3 newDir = Vector3.RotateTowards(transform.forward, relativePos, step, 0.0F);
		Debug.DrawRay(transform.position, newDir, Color.red);
		
		transform.rotation = Quaternion.LookRotation(newDir);
	}
}
