/*
 * Steps its object sideways by 0.34 units per call, keeping it between its starting x and nine
 * steps to the right; ResetP returns it home.
 */
using UnityEngine;

public class Scroll : MonoBehaviour {
	
	public string system;
	private Transform myTransform;
	private float myTransformP;
	private int st;

	void Start () {
		system = Application.platform.ToString ();
		myTransform = transform;
		// The home x is recorded here, so Start must run before ResetP is called.
		myTransformP = myTransform.position.x;
	}
	
	public void ResetP (){
		     myTransform.position = new Vector3 (myTransformP, transform.position.y, transform.position.z);
		     st = 0;
	}
	
	public void Mov1 (){
             // st counts the steps taken, so x stays between the start and the start plus 3.06.
             if (st < 9) {
                      myTransform.position = new Vector3 ( myTransform.position.x + 0.34f, transform.position.y, transform.position.z);
                      st += 1;
             }
	}
	
	public void Mov2 (){
             if (st > 0) {
                      myTransform.position = new Vector3 ( myTransform.position.x - 0.34f, transform.position.y, transform.position.z);
                      st -= 1;
             }
	}
	
}
