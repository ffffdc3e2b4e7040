using UnityEngine;

public class Test : MonoBehaviour {

	public string stringToEdit = "a";
	
	void OnGUI() {
		stringToEdit = GUI.TextField (new Rect (0, 100, Screen.width, 50), stringToEdit, 25);
	}

	// Use this for initialization
	void Start () {
	
	}

	void OnMouseDown ()
	{
		print(stringToEdit);
		if ("Hi" == stringToEdit) {
			Application.LoadLevel(0);
		}
		else {
			stringToEdit = string.Empty;
			print("That is incorrect");
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
