using UnityEngine;

public class Shake2 : MonoBehaviour {
	
	public float accelerometerUpdateInterval = 1.0f / 60.0f;
	
	public float lowPassKernelWidthInSeconds = 1.0f;	
	public float shakeDetectionThreshold = 2.0f;
	private float lowPassFilterFactor = 1.0f / 60.0f;
	
	private Vector3 lowPassValue = Vector3.zero;
	private Vector3 acceleration;
	private Vector3 deltaAcceleration;
	private float shakeCount;
	private float shakeTimeLeft;
	private bool isShaking;
	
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
		
		shakeTimeLeft-= Time.deltaTime;

		if (shakeTimeLeft <= 0f) {
			shakeCount = 0;
				} else if(shakeTimeLeft <=.05f && shakeCount < 5f){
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

		if (shakeCount >= 5f) {
			isShaking = true;
			Ahh.startShake = true;
		}else {
			isShaking = false;
			if(Ahh.startShake){
				Ahh.stopShake = true;
			} else{
				Ahh.stopShake = false;
			}
			Ahh.startShake = false;
		}

		// Perform the tests
		if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold || Input.GetKeyDown (KeyCode.T)) {
			shakeCount += 1f;
			shakeTimeLeft = 1f;
		}
	}
}
