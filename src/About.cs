/*
 * Drags this object sideways: by mouse X movement on non-Android platforms, and by the first
 * touch's movement on Android.
 */
using UnityEngine;

[System.Serializable]
public class About : MonoBehaviour {

	public string system;
	Transform myTransform;
	
	public Vector2 touchDeltaPosition;
	
	void Start () {
	system = Application.platform.ToString();
	myTransform = transform;
	}
	
	
	void OnMouseDrag () {
	

	if (system != "Android" )
		{
	
	if (Input.GetAxis("Mouse X") != 0)
	{ 
	myTransform.position = 
	new Vector3(myTransform.position.x + (Input.GetAxis("Mouse X")*Time.deltaTime),
		    myTransform.position.y,
		    myTransform.position.z);
	}
	
	
	}
	else
	{
	
	
	if( Input.touchCount > 0 )
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			touchDeltaPosition = Input.GetTouch(0).deltaPosition;
		
			myTransform.Translate(touchDeltaPosition.x * Time.deltaTime, 0, 0);
		}	
		}
		
	
	}
	
	
	// Runs after both branches, so a drag past an edge, e.g. to x 1.9, ends at 1.7; the allowed
	// range is -2.5 to 1.7.
	myTransform.position = new Vector3(Mathf.Clamp(myTransform.position.x, -2.5f, 1.7f), myTransform.position.y, myTransform.position.z);
	}
}
