using UnityEngine;

public class MainCameraFix : MonoBehaviour {

private GameObject sd;

void  Update (){
		// Runs every frame, so this object removes itself as soon as a "Camera(Clone)" object
		// exists.
		sd = GameObject.Find("Camera(Clone)");			
		if (sd) Destroy (gameObject);
}
}
