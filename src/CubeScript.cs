using UnityEngine;

public class CubeScript : MonoBehaviour {

	void OnMouseDown ()
	{
		print("aaa");
	}
}

public class SphereScript : MonoBehaviour
{
	private CubeScript cube;      // private variable for the CubeScript component

	void Start()
	{
		GameObject theCube = GameObject.Find("Cube2"); // find the cube
		cube = theCube.GetComponent<CubeScript>(); // get its CubeScript component
	}

	void Update()
	{
	}
}
