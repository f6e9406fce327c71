/*
 * Music volume slider that reads the server's stored volume at Start and, on click, sets the
 * volume from where the click lands.
 */
using UnityEngine;
 
 [System.Serializable]
public class Slider : MonoBehaviour
 {
    public RaycastHit hit;
    public Ray ray;
	public server stFuS;
	public float MV;
	public void Start ()
	{
	stFuS = GameObject.Find("netWorld").GetComponent<server>();
	MV =  stFuS.MusVolume;
	Vector3 scale = transform.FindChild("MuSlider").transform.localScale;
	scale.x = MV;
	transform.FindChild("MuSlider").transform.localScale = scale;
  }
 
 public void OnMouseDown(){
   ray = Camera.main.ScreenPointToRay(Input.mousePosition);
   if (Physics.Raycast (ray, out hit)) {
      // Volume is the hit point's distance from this object's origin times 0.94, so 1.0 unit gives
      // 0.94. The value also sets the bar width, both music sources and the saved MusVolume
      // preference.
      MV = (transform.position - hit.point).magnitude * 0.94f;
	stFuS.MusVolume = MV;
	Vector3 scale = transform.FindChild("MuSlider").transform.localScale;
	scale.x = MV;
	transform.FindChild("MuSlider").transform.localScale = scale;
	GameObject.Find("netWorld").transform.FindChild("mus1").audio.volume = MV;
	GameObject.Find("netWorld").transform.FindChild("mus2").audio.volume = MV;
	PlayerPrefs.SetFloat("MusVolume", MV);
	PlayerPrefs.Save();
   }
 }
 }
