/*
 * Places the object named "www" according to orientation, and on press and release changes shared
 * Ahh flags.
 */
using UnityEngine;

public class WWWButton : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Screen.orientation == ScreenOrientation.Portrait | Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
		
			if (gameObject.name == "www") {
			
				transform.position = new Vector3 (0.4f, 0.07f, 0f);
			}
			
		} else if (gameObject.name == "www") {
		
			transform.position = new Vector3 (0.3f, 0.07f, 0f);
		}
		
	}

	
	void OnMouseDown() {
		print (MainSceneMenu.menuIsUp + " " +  MainSceneMenu.goDown);
		// A press counts only once a second has passed since the level loaded, and only while the
		// menu is not up or is going down.
		if (Ahh.allowed && Time.timeSinceLevelLoad > 1 && (!MainSceneMenu.menuIsUp | MainSceneMenu.goDown)) {
			
			Ahh.wwwClicked = true;
			Ahh.allowed = false;
			Ahh.speed = 0f;
		}
		
	}

	

	/// <summary>
	/// A release restores allowed and zeroes speed, whether or not the press was accepted.
	/// </summary>
	void OnMouseUp() {
	
		Ahh.speed = 0;
		Ahh.allowed = true;
	}
}
