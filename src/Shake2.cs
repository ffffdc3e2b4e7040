using UnityEngine;

public class Shake2 : MonoBehaviour {
	
	public float accelerometerUpdateInterval = 1.0f / 60.0f;
	
	public float lowPassKernelWidthInSeconds = 1.0f;	
	public float shakeDetectionThreshold = 2.0f;
	private float lowPassFilterFactor = 1.0f / 60.0f;
	
	private Vector3 lowPassValue = Vector3.zero;
	private Vector3 acceleration;
	private Vector3 deltaAcceleration;
	private float help1;
	private float help2;
	private bool helpBool;
	
	void Start(){
		shakeDetectionThreshold *= shakeDetectionThreshold;
		lowPassValue = Input.acceleration;
	}
	
	void Update() {
		// Get sensor data
		acceleration = Input.acceleration;

		// Using a low pass filter to suppress noise that is probably associated with motion of the user 
		lowPassValue = Vector3.Lerp (lowPassValue, acceleration, lowPassFilterFactor);
		
		// Subtracting the filtered acceleration from the current values yields the high pass filter
		deltaAcceleration = acceleration - lowPassValue;
		
		help2-= Time.deltaTime;

		if (help2 <= 0f) {
			help1 = 0;
				} else if(help2 <=.05f && help1 < 5f){
			Swipe.changeMessage = true;
			if (PlayerPrefs.GetString ("Language") == "German") {
				Swipe.message = "Zum Mischen länger schütteln";
			} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
				Swipe.message = "Agite más para mezclar";
			} else if (PlayerPrefs.GetString ("Language") == "French") {
				Swipe.message = "Agitez plus pour\nmélanger les cartes";
			} else {
				Swipe.message = "Shake some more to mix";
			}
		}

		if (help1 >= 5f) {
			helpBool = true;
			Ahh.startShake = true;
		}else {
			helpBool = false;
			if(Ahh.startShake){
				Ahh.stopShake = true;
			} else{
				Ahh.stopShake = false;
			}
			Ahh.startShake = false;
		}

		// Perform the tests
		if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold || Input.GetKeyDown (KeyCode.T)) {
			help1 += 1f;
			help2 = 1f;
		}
	}
}
