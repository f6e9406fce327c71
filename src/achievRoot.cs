/*
 * Builds a grid of forty achievement tiles under this object and colours each one white or black
 * from the server component's achievement array.
 */
using UnityEngine;


[System.Serializable]
public class achievRoot : MonoBehaviour {
	public server stFuS;
	public GameObject Arpart;
	public achievRoot(){
	}
	public void Start(){
		stFuS = (server)GameObject.Find("netWorld").GetComponent(typeof(server));
		int a = 0;					
		int b=-1;
		for(int g=0; g<40; g++)
		{
			// Tiles fill rows of eight: g=9 gives a=1 and b=1, which places the tile at this
			// object's position minus (0.24, 0.2, 0).
			if(g%8==0){a=0;b++;}else a++;
			Arpart = (GameObject)Instantiate(Resources.Load("achievPart", typeof(GameObject)),
									gameObject.transform.position-new Vector3 (0+a+0.2f,0+b, 0)*0.2f,transform.rotation);		
			Arpart.name = "achievPart" + g;
			Arpart.transform.parent = gameObject.transform;
			if(stFuS.ArrArchiev[g]>0) Arpart.renderer.material.color = Color.white; else Arpart.renderer.material.color = Color.black;
		}			
				
	}
	public void Main(){
	}
}
