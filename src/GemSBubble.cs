/// <summary>
/// Every 0.1 seconds on the server, cuts DMG by 7 percent and grows the object a little. Once DMG
/// is under 1.62 or the x scale passes 3.6, it sends CExplode to all peers and destroys itself;
/// ticks are skipped while gPause is set.
/// </summary>
[System.Serializable]
public class GemSBubble : UnityEngine.MonoBehaviour {
    private UnityEngine.Transform myTransform;
    public float DMG;
    public float DMGm;
    public server stFuS;
    public void Start() {
        myTransform = this.transform;
        myTransform.localScale = myTransform.localScale * (1f + DMG * 0.01f);
        StartCoroutine("CloneSelf");
        // Assigned after the coroutine starts, which works because its first resume comes 0.1
        // seconds later.
        stFuS = (server)UnityEngine.GameObject.Find("netWorld").GetComponent(typeof(server));
    }
    public System.Collections.IEnumerator CloneSelf() {
        yield return new UnityEngine.WaitForSeconds(0.1f);
        // The next tick is scheduled before the pause check, so a pause skips the work without
        // ending the loop.
        StartCoroutine("CloneSelf");
        if (stFuS.gPause) yield break;
        if (UnityEngine.Network.isServer) {
            // Starting from DMG 10, it takes 26 ticks, about 2.6 seconds, to fall below 1.62,
            // unless the scale limit is reached first.
            DMG *= 0.93f;
            myTransform.localScale = myTransform.localScale * (1f + DMG * 0.002f);
            if (DMG < 1.62f || !myTransform.root || !(myTransform.localScale.x <= 3.6f)) {
                stFuS.networkView.RPC("CExplode", UnityEngine.RPCMode.All, new object[]{DMG * 35, myTransform.position, 0f, myTransform.localScale.x * 3.6f, 0, 0f});
                // Also stops the tick started above, since it has the same name.
                StopCoroutine("CloneSelf");
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }
}
