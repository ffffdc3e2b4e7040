using UnityEngine;

public class DeleteButton : MonoBehaviour {

	void OnMouseDown() {

		// Counts while the deck is free, or while a delete runs: the card then goes at once.
		if (Ahh.allowed || Ahh.clicked) {
		
			CubeRotate.deleteIconClicked = true;
		}
	
	}

}
