/*
 * Shows a timed row of preview gems, one for each colour the shared server object has available,
 * then removes itself. Start runs as a coroutine. It localizes the heading on child gggz from
 * server.Lang and spawns one GemGradePrev for each colour slot from 1 to 13. Only slots whose
 * server counter is above zero are tinted, laid out in a row and parented to this object. After
 * ten seconds the whole object is destroyed, previews included.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;


[System.Serializable]
public class SelDiffGems : MonoBehaviour
{
/// <summary>
/// Found by name on the netWorld object in Start, and every colour counter is read from it.
/// </summary>
private server stFuS;
public GameObject gItem;
public IEnumerator Start () {
    stFuS = GameObject.Find("netWorld").GetComponent<server>();
    if (stFuS.Lang == "ru") transform.FindChild("gggz").GetComponent<TextMesh>().text ="Доступные цвета камней: "; else transform.FindChild("gggz").GetComponent<TextMesh>().text ="Available spawn moonstones: ";
      // Counts the gems kept so far. It is incremented before layout, so the first kept gem is
      // placed with shI 1 and each later one sits one step further left.
      float shI = 0;
      for (int i = 1; i <= 13; i++) {
      gItem = (GameObject)Instantiate(Resources.Load("GemGradePrev", typeof(GameObject)), transform.position + new Vector3(-0.65f, -0.02f, 0), Quaternion.Euler(0, 0, 0));
        // Each slot i pairs with one server counter and a fixed tint with alpha 0.7 (0.9 for slot
        // 10). A slot whose counter is zero or less falls through to Destroy.
        if (i == 1 && stFuS.cAvalR > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(1.0f, 0.0f, 0.0f, 0.7f));
        shI++;
        } else 
        if (i == 2 && stFuS.cAvalG > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(0.0f, 1.0f, 0.0f, 0.7f));
        shI++;
        } else 
        if (i == 3 && stFuS.cAvalB > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(0.0f, 0.0f, 1.0f, 0.7f));
        shI++;
        } else 
        if (i == 4 && stFuS.cAvalY > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(1.0f, 1.0f, 0.0f, 0.7f));
        shI++;
        } else 
        if (i == 5 && stFuS.cAvalC > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(0.0f, 1.0f, 1.0f, 0.7f));
        shI++;
        } else 
        if (i == 6 && stFuS.cAvalP > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(1.0f, 0.0f, 1.0f, 0.7f));
        shI++;
        } else 
        if (i == 7 && stFuS.cAvalW > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(1.0f, 1.0f, 1.0f, 0.7f));
        shI++;
        } else 
        if (i == 8 && stFuS.cAvalN > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(0.3f, 0.0f, 0.3f, 0.7f));
        shI++;
        } else 
        if (i == 9 && stFuS.cAvalO > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(1.0f, 0.2f, 0.0f, 0.7f));
        shI++;
        } else 
        if (i == 10 && stFuS.cAvalM > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(-0.34f, -0.12f, 0.16f, 0.9f));
        shI++;
        } else 
        if (i == 11 && stFuS.cAvalL > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(0.25f, 1.0f, 0.0f, 0.7f));
        shI++;
        } else 
        if (i == 12 && stFuS.cAvalS > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(0.0f, 0.25f, 1.0f, 0.7f));
        shI++;
        } else 
        if (i == 13 && stFuS.cAvalE > 0) {
        gItem.renderer.material.SetColor ("_TintColor", new Vector4(0.4f, 0.4f, 1.0f, 0.7f));
        shI++;
        } else Destroy(gItem);
  // Spacing depends on camera mode. In perspective, x moves left by 0.54 + shI * 0.12 after the
  // -0.65 spawn offset, so the third kept gem sits a further 0.90 left.
  if (!Camera.main.orthographic) {
    gItem.transform.localScale = gItem.transform.localScale * 0.6f;
    Vector3 pos = gItem.transform.localPosition;
    pos.x = gItem.transform.localPosition.x - (0.54f + shI * 0.12f);
    gItem.transform.localPosition = pos;
  } else {
    // Orthographic mode uses larger scale and spacing: shI 3 gives 5.7 + 1.47 = 7.17, plus a 0.3
    // drop in y. The heading is also nudged and resized here.
    gItem.transform.localScale = gItem.transform.localScale * 2.8f;
    Vector3 pos = gItem.transform.localPosition;
    pos.x = gItem.transform.localPosition.x - (5.7f + shI * 0.49f);
    gItem.transform.localPosition = pos;
    pos = gItem.transform.localPosition;
    pos.y = gItem.transform.localPosition.y - 0.3f;
    gItem.transform.localPosition = pos;
    transform.FindChild("gggz").transform.position = transform.FindChild("gggz").transform.position + (Vector3)new Vector2(0.036f, 0.02f);
 transform.FindChild("gggz").GetComponent<TextMesh>().characterSize = 0.54f;
  }

        gItem.layer = LayerMask.NameToLayer("Ignore Raycast");
        // The gem is parented only after positioning, so its local position is still its world
        // position while the offsets are applied. Parenting also ties each preview to this
        // object's destroy below.
        gItem.transform.parent = transform;
    }
 yield return new WaitForSeconds (10.0f);
Destroy(gameObject);
}
}
