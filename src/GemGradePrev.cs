/// <summary>
/// Toggle for one gem type, where gemP 1 to 13 picks one cAval flag on the server. A click turns
/// the flag off, dims the tint and adds 5 to gemPoly; a second click restores the flag and the tint
/// and takes the 5 back. disablGem refuses to leave all thirteen flags at 0.
/// </summary>
[System.Serializable]
public class GemGradePrev : UnityEngine.MonoBehaviour {
    public server stFuS;
    public UnityEngine.Color gColor;
    /// <summary>
    /// True while this gem is switched off; gColor is the tint read in Start and put back on
    /// re-enable.
    /// </summary>
    public bool toggl;
    public int gemP;
    public void Start() {
        stFuS = (server)UnityEngine.GameObject.Find("netWorld").GetComponent(typeof(server));
        gColor = this.renderer.material.GetColor("_TintColor");
    }
    /// <summary>
    /// Called right after one flag was set to 0. If every flag is now 0, it returns 1 so the caller
    /// puts that flag back, restores the tint, clears toggl and takes 5 from gemPoly to cancel the
    /// 5 added after it.
    /// </summary>
    public int disablGem() {
        int result = 0;
        if (stFuS.cAvalR == 0 && stFuS.cAvalG == 0 && stFuS.cAvalB == 0 && stFuS.cAvalY == 0 && stFuS.cAvalC == 0 && stFuS.cAvalP == 0 && stFuS.cAvalW == 0 && stFuS.cAvalN == 0 && stFuS.cAvalO == 0 && stFuS.cAvalM == 0 && stFuS.cAvalL == 0 && stFuS.cAvalS == 0 && stFuS.cAvalE == 0) {
            result = 1;
            stFuS.gemPoly = stFuS.gemPoly - 5;
            this.renderer.material.SetColor("_TintColor", gColor);
            toggl = false;
        }
        return result;
    }
    public void OnMouseDown() {
        if (!toggl) {
            this.renderer.material.SetColor("_TintColor", new UnityEngine.Vector4(0, 0, 0, 0.3f));
            toggl = true;
            // Each branch zeroes its flag first, so disablGem sees the state as if the disable had
            // gone through.
            if (gemP == 1) {
                stFuS.cAvalR = 0;
                stFuS.cAvalR = disablGem();
            }
            if (gemP == 2) {
                stFuS.cAvalG = 0;
                stFuS.cAvalG = disablGem();
            }
            if (gemP == 3) {
                stFuS.cAvalB = 0;
                stFuS.cAvalB = disablGem();
            }
            if (gemP == 4) {
                stFuS.cAvalY = 0;
                stFuS.cAvalY = disablGem();
            }
            if (gemP == 5) {
                stFuS.cAvalC = 0;
                stFuS.cAvalC = disablGem();
            }
            if (gemP == 6) {
                stFuS.cAvalP = 0;
                stFuS.cAvalP = disablGem();
            }
            if (gemP == 7) {
                stFuS.cAvalW = 0;
                stFuS.cAvalW = disablGem();
            }
            if (gemP == 8) {
                stFuS.cAvalN = 0;
                stFuS.cAvalN = disablGem();
            }
            if (gemP == 9) {
                stFuS.cAvalO = 0;
                stFuS.cAvalO = disablGem();
            }
            if (gemP == 10) {
                stFuS.cAvalM = 0;
                stFuS.cAvalM = disablGem();
            }
            if (gemP == 11) {
                stFuS.cAvalL = 0;
                stFuS.cAvalL = disablGem();
            }
            if (gemP == 12) {
                stFuS.cAvalS = 0;
                stFuS.cAvalS = disablGem();
            }
            if (gemP == 13) {
                stFuS.cAvalE = 0;
                stFuS.cAvalE = disablGem();
            }
            // Example: with only this gem still on, disablGem takes 5 away and this line adds 5,
            // so gemPoly, the flag and the tint all end as they were.
            stFuS.gemPoly = stFuS.gemPoly + 5;
        } else {
            this.renderer.material.SetColor("_TintColor", gColor);
            toggl = false;
            if (gemP == 1) stFuS.cAvalR = 1;
            if (gemP == 2) stFuS.cAvalG = 1;
            if (gemP == 3) stFuS.cAvalB = 1;
            if (gemP == 4) stFuS.cAvalY = 1;
            if (gemP == 5) stFuS.cAvalC = 1;
            if (gemP == 6) stFuS.cAvalP = 1;
            if (gemP == 7) stFuS.cAvalW = 1;
            if (gemP == 8) stFuS.cAvalN = 1;
            if (gemP == 9) stFuS.cAvalO = 1;
            if (gemP == 10) stFuS.cAvalM = 1;
            if (gemP == 11) stFuS.cAvalL = 1;
            if (gemP == 12) stFuS.cAvalS = 1;
            if (gemP == 13) stFuS.cAvalE = 1;
            // A gemP outside 1 to 13 changes no flag, but gemPoly still moves by 5 on each click.
            stFuS.gemPoly = stFuS.gemPoly - 5;
        }
    }
}
