/*
 * Drags its object along z with vertical mouse motion or, on Android, the first touch's vertical
 * movement, at 0.3 times the delta per second.
 */
using UnityEngine;

public class Scroll1 : MonoBehaviour {
	
	public string system;
	private Transform myTransform;
	private Transform myTransformP;
	private Vector3 myTransformL;
	
	void Start () {
		system = Application.platform.ToString ();
		myTransform = transform;
		myTransformP = myTransform;
		// Vector3 is a struct, so this keeps the starting position while the transform moves.
		myTransformL = myTransformP.position;

	}

    void OnMouseDrag (){
        if (system != "Android"){	    
        if(Input.GetAxis("Mouse Y")!=0) {
          // Only mouse dragging is bounded: once z passes the start, the object snaps back; touch
          // dragging below has no limit.
          if (!(myTransform.position.z > myTransformL.z)) myTransform.position = new Vector3 (myTransform.position.x, myTransform.position.y, myTransform.position.z + Input.GetAxis("Mouse Y")*0.3f*Time.deltaTime); 
          else  ResetP ();
        }
        }else{
        if (Input.touchCount > 0)
         if(Input.GetTouch(0).phase ==  TouchPhase.Moved) {
			    Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
			    myTransform.Translate(0, 0, touchDeltaPosition.y*0.3f*Time.deltaTime);
 	       }            
        }
    }
	
	public void ResetP (){
		myTransform.position = myTransformL;
        // Putting z 0.01 below the start leaves it inside the allowed range, so the next drag
        // moves it again.
        myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z - 0.01f); 
	}	

}
