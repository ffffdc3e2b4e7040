using UnityEngine;

public class UndoButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Keeps the button parked off-screen at (100, 100) while there are no deleted cards.
		if (Ahh.numOfDeletedCards != 0) {

			transform.position = new Vector3 (0f, 0.07f, -5);
		
		} else {
		
			transform.position = new Vector3 (100f, 100f, 0f);
		}
		
	
	}

	void OnMouseDown() {

		print (Ahh.numOfDeletedCards + "yyyy" + Ahh.allowed);
		if (Ahh.numOfDeletedCards != 0 && Ahh.allowed) {
		
			Ahh.undoBtnClick = true;
		}
	
	}

}
