using UnityEngine;
using System.Collections;

public class Particl : MonoBehaviour {
  public Color lerpedColor;
  public GameObject hT;
  private float fadeBack;
    IEnumerator   Start (){
		if (gameObject.name == "Part_gemE(Clone)") {
    // The first object named "Ligh" is the light that gets tinted; its starting color is kept to
    // fade back to.
    hT = GameObject.Find("Ligh");
      if (hT) lerpedColor = hT.light.color;
		// Wait for 30 seconds
		yield return new WaitForSeconds(30);
		Destroy (gameObject);
		}
		
	}

	  public void  Update (){
		if (gameObject.name == "Part_gemE(Clone)") {
		fadeBack += 0.0036f;
		// fadeBack reaches 1 after about 278 frames, after which the light holds its original color.
		hT.light.color = Color.Lerp(new Vector4(0.3f,-1f,-1f,1f),lerpedColor,fadeBack);
		}
	}
}
