/*
 * A clickable button that, when BuyOb is set, destroys every direct child of its root whose name
 * contains B_, plays a gem effect and sound, and hands control to BuyOb's HolyTower.
 */
using UnityEngine;

[System.Serializable]
public class B_gMover : MonoBehaviour {
	public GameObject BuyOb;
	public AudioClip ButnGem6;
	server stFuS;

	void Start()
	{
	stFuS  = (server)GameObject.Find("netWorld").GetComponent(typeof(server));	
	renderer.material.color = Color.blue;	
	}
	
	void OnMouseDown () {

	if (BuyOb) {
	
	for (int i = transform.root.childCount-1; i >= 0; i--)
	{
	if (transform.root.GetChild(i).gameObject.name.Contains("B_"))
	Destroy(transform.root.GetChild(i).gameObject);
	}
		Instantiate(Resources.Load("Part_gem", typeof(GameObject)), transform.position,transform.rotation);
		AudioSource.PlayClipAtPoint(ButnGem6, transform.position);
		((MeshCollider)BuyOb.GetComponent(typeof(MeshCollider))).enabled = false;
		HolyTower HolyTowerS = (HolyTower)BuyOb.GetComponent(typeof(HolyTower));
		
		// If GradEp is false, GradEpDrag is set and the collider stays off; otherwise the collider
		// is turned back on.
		if (HolyTowerS.GradEp == false)
		HolyTowerS.GradEpDrag = true;
		
		else
		((MeshCollider)BuyOb.GetComponent(typeof(MeshCollider))).enabled = true;
		Destroy(gameObject);
		
	}
	}
	
	void OnMouseOver () {
	renderer.material.color = Color.yellow;
	}
	
	void OnMouseExit () {
	renderer.material.color = Color.blue;
	}
}
