using UnityEngine;

// Detect Pinch and Turn gestures
public class DetectTouchMovement : MonoBehaviour {

	public static bool breakRotate = false;
	// Turning
	const float pinchTurnRatio = Mathf.PI / 2;	// The sensitivity for pinch turning
	const float minTurnAngle = 0;				// The min turn angle in degree to start dominant pinch turning
	public static float turnAngleDelta;				// Rotation in degrees, since last change
	public static float turnAngle;					// Absolute angle beween the two fingers
	
	// Pinching
	const float pinchRatio = 1f;				// The sensitivity for pinch zooming
	const float minPinchDistance = 0.0f;		// The min distance to start dominant pinch zooming
	public static float pinchDistanceDelta;			// Distance delta since last change
	public static float pinchDistance;				// Absolute distance between the two fingers
	
	// Panning
	const float panRatio = 1f;				// The sensitivity for panning
	const float minPanDistance = 0f;			// The min distance to start dominant panning
	
	// Use precision touch for detecting the angle
	public static void Calculate()
	{
		pinchDistance = pinchDistanceDelta = 0;
		turnAngle = turnAngleDelta = 0;
		
		// If there are two touches
		if (Input.touchCount == 2)
		{
			// Get the two touches
			Touch touch1 = Input.touches[0];
			Touch touch2 = Input.touches[1];
			
			// Only change when a touch had moved
			if (touch1.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved)
			{
				// The distance between two fingers
				pinchDistance = Vector2.Distance(touch1.position, touch2.position);
				
				// Find the difference in the distances between each frame.
				float prevTouchDeltaMag = Vector2.Distance(touch1.position - touch1.deltaPosition, touch2.position - touch2.deltaPosition); 
				pinchDistanceDelta = pinchDistance - prevTouchDeltaMag;
				
				// If the change is significant enough
				if (Mathf.Abs(pinchDistanceDelta) > minPinchDistance)
				{
					pinchDistanceDelta *= pinchRatio;
				}
				else
					pinchDistance = pinchDistanceDelta = 0;
				
				// Angle between two fingers
				turnAngle = Angle(touch1.position, touch2.position);
				
				float prevTurn = Angle (touch1.position - touch1.deltaPosition, touch2.position - touch2.deltaPosition);
				turnAngleDelta = Mathf.DeltaAngle(prevTurn, turnAngle);
				
				// If it's significant enough to rotate
				if (Mathf.Abs(turnAngleDelta) > minTurnAngle)
				{
					turnAngleDelta *= pinchTurnRatio;
				}
				else
					turnAngle = turnAngleDelta = 0;
			}
		}
	}
	
	// Helper function: Angle from firstPivot to secondPivot. Clamped Value between 0 - 360
	private static float Angle (Vector2 pos1, Vector2 pos2) {
		
		Vector2 from = pos2 - pos1;
		Vector2 to = new Vector2(1, 0);
		
		float result = Vector2.Angle( from, to );
		Vector3 cross = Vector3.Cross(from, to);
		
		if (cross.z > 0)
			result = 360f - result;
		
		return result;
	}
}
