/// <summary>
/// Detaches a trail and fades its tint from alpha 0.4, by 0.03 every 0.05 seconds, destroying it
/// once alpha drops under 0.01.
/// </summary>
[System.Serializable]
public class GTrail : UnityEngine.MonoBehaviour {
    public UnityEngine.Vector3 GEMc;
    public void TDestr(UnityEngine.Vector3 color) {
        this.transform.parent = null;
        GEMc = color;
        StartCoroutine_Auto(this.Fade());
    }
    public System.Collections.IEnumerator Fade() {
        float alpha = 0.4f;
        while (alpha > 0) {
            this.renderer.material.SetColor("_TintColor", new UnityEngine.Vector4(GEMc.x, GEMc.y, GEMc.z, alpha));
            // Destroy takes effect at the end of the frame, before the 0.05 second wait is over,
            // so this is the last pass.
            if (!(alpha >= 0.01f)) UnityEngine.Object.Destroy(this.gameObject);
            yield return new UnityEngine.WaitForSeconds(0.05f);
            alpha -= 0.03f;
        }
    }
}
