/// <summary>
/// Once a second, on the server, sends SetValue(1) to all peers for each object tagged "En" whose
/// name contains "V_mob" and that lies within about 0.89 units of this object.
/// </summary>
[System.Serializable]
public class Energovampire : UnityEngine.MonoBehaviour {
    private UnityEngine.Vector3 diff;
    private UnityEngine.GameObject go;
    private UnityEngine.Transform myTransform;
    public void Start() {
        myTransform = this.transform;
        StartCoroutine("CloneSelf");
    }
    public System.Collections.IEnumerator CloneSelf() {
        yield return new UnityEngine.WaitForSeconds(1f);
        int index = 0;
        UnityEngine.GameObject[] enemies = UnityEngine.GameObject.FindGameObjectsWithTag("En");
        int count = enemies.Length;
        while (index < count) {
            diff = enemies[index].transform.position - myTransform.position;
            // Comparing the squared distance with 0.8 avoids a square root; the radius is
            // sqrt(0.8) ≈ 0.894 units.
            if (!(diff.sqrMagnitude >= 0.8f) && UnityEngine.Network.isServer && Boo.Lang.Runtime.RuntimeServices.op_Member("V_mob", enemies[index].name)) enemies[index].networkView.RPC("SetValue", UnityEngine.RPCMode.All, new object[]{1});
            index++;
        }
        // Each pass starts a new coroutine and then ends, which keeps the one-second loop running
        // until the object is destroyed.
        StartCoroutine("CloneSelf");
    }
}
