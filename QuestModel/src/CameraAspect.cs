/*
 * Letterboxes or pillarboxes the attached camera's viewport to a 1.6 aspect ratio once at Start.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour 
{
	void Start () 
{
		float targetaspect = 1.6f;
		float windowaspect = (float)Screen.width / (float)Screen.height;
		float scaleheight = windowaspect / targetaspect;
		
		Camera camera = GetComponent<Camera>();
		// E.g. a 1280x1024 window: 1.25 / 1.6 = 0.78125, so height 0.78 centred with y about 0.11.
		if (scaleheight < 1.0f)
		{
			Rect rect = camera.rect;
			
			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;
			
			camera.rect = rect;
		}
		else 
		{
			float scalewidth = 1.0f / scaleheight;
			
			Rect rect = camera.rect;
			
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;
			
			camera.rect = rect;
		}
	}
	
	

}
