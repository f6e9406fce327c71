/*
 * Textures the plane from the level number held by the server component on netWorld, then slowly
 * fades the tint of its second material.
 */
using UnityEngine;
using System.Collections;

public class MaplaneS : MonoBehaviour {

private GameObject stFu;
private server stFuS;

void Start (){
	stFu = GameObject.Find ("netWorld");
	stFuS = (server)stFu.GetComponent(typeof(server));

	renderer.material.mainTexture = (Texture)Resources.Load("Maplane/" + "Maslyatnya" + stFuS.LEVEL, typeof(Texture));
	// Detail textures exist for levels below 46; from 46 on, a random one from 1 to 45 is used, as
	// integer Random.Range excludes the upper bound.
	if (stFuS.LEVEL < 46)
	    renderer.material.SetTexture("_Detail", (Texture)Resources.Load("Maplane/" + "MasD" + stFuS.LEVEL, typeof(Texture)));
	else renderer.material.SetTexture("_Detail", (Texture)Resources.Load("Maplane/" + "MasD" + Random.Range (1,46), typeof(Texture)));
	 StartCoroutine(Fade());
}

IEnumerator Fade(){
// Index 1 means the renderer needs at least two materials.
Material tintMaterial = renderer.materials[1];
	float fade = 1.0f;
	// fade drops 0.002 every 0.09 s, so the tint alpha falls from 0.14 to zero over about 45 seconds.
	while (fade >= 0) {
	tintMaterial.SetColor("_TintColor", new Vector4(0.1f,0f,0.3f,fade*0.14f));
	yield return new WaitForSeconds(0.09f);
	fade -= 0.002f;
	}
}

}
