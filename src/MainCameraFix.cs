/*
 * Destroys this object once any object named Camera(Clone) exists.
 */
using UnityEngine;

public class MainCameraFix : MonoBehaviour {

private GameObject cameraClone;

void  Update (){
		cameraClone = GameObject.Find("Camera(Clone)");			
		if (cameraClone) Destroy (gameObject);
}
}
