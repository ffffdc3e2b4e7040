using UnityEngine;
public class PinchZoom : MonoBehaviour
{

	
	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.

	bool startZoom;
	float touchDistance;
	float touchDistance2;

	
	void Update()
	{
		
		
		// If there are two touches on the device...
		if (Input.touchCount == 2)
		{

			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			

			if (!startZoom) {
				startZoom = true;
				touchDistance = Vector2.Distance(touchZeroPrevPos, touchOnePrevPos);
			}

			touchDistance2 = Vector2.Distance(touchZero.position, touchOne.position);

			if (Mathf.Abs(touchDistance2 - touchDistance) > 100) {
				// Find the magnitude of the vector (the distance) between the touches in each frame.
				float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
				float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
				
				// Find the difference in the distances between each frame.
				float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
				
				
				
				// If the camera is orthographic...
				if (camera.isOrthoGraphic)
				{
					// ... change the orthographic size based on the change in distance between the touches.
					camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
					
					// Make sure the orthographic size never drops below zero.
					camera.orthographicSize = Mathf.Max(camera.orthographicSize, 0.1f);
				}
				else
				{
					// Otherwise change the field of view based on the change in distance between the touches.
					camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
					
					// Clamp the field of view to the range for the current orientation.
					if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
						camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, 36f, 72f);
					}else{
						camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, 24f, 54f);
					}
				}
			}
		}
		else{
			startZoom = false;
			
		}
	}
}
