using UnityEngine;

public class Clicktest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnMouseDown ()
	{
		print("yes");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
