/// <summary>
/// Two click buttons that act on a tower set from outside: B_gBuy charges for BuyOb and sends it a
/// buffered SetS call, and B_gSell refunds SellOb and removes it. Both look up the server component
/// on "netWorld" and the GUI_TEXT on "gui_texto" in Start, so clicks rely on Start having run. A
/// click changes the server's clOILe balance, posts a localized message with tType 3 and ReUpdate,
/// spawns a particle prefab, plays ButnGem6 and destroys the button. Hovering turns a button
/// yellow, and leaving restores its base color.
/// </summary>
[System.Serializable]
public class B_gBuy : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject BuyOb;
    public UnityEngine.AudioClip ButnGem6;
    private server stFuS;
    private GUI_TEXT sTextS;
    public void Start() {
        stFuS = (server)UnityEngine.GameObject.Find("netWorld").GetComponent(typeof(server));
        sTextS = (GUI_TEXT)UnityEngine.GameObject.Find("gui_texto").GetComponent(typeof(GUI_TEXT));
        this.renderer.material.color = UnityEngine.Color.green;
    }
    public void OnMouseUp() {
        // A click while BuyOb is unset does nothing, and the button stays.
        if (BuyOb) {
            // The fixed 50 deducted here matches the 50 that B_gSell adds back to its refund and
            // to HTowerP; it is paid only when the SetS below is sent.
            if (!((HolyTower)BuyOb.GetComponent(typeof(HolyTower))).GradEp) stFuS.clOILe = stFuS.clOILe - 50;
            // The message shows stFuS.HGemC, not the 50 taken above; "ru" picks Russian and any
            // other Lang gets English.
            if (stFuS.Lang == "ru") sTextS.MessAge = Boo.Lang.Runtime.RuntimeServices.op_Addition("Цена комбинирования: ", (object)stFuS.HGemC); else sTextS.MessAge = Boo.Lang.Runtime.RuntimeServices.op_Addition("Combine price is: ", (object)stFuS.HGemC);
            sTextS.tType = 3;
            sTextS.ReUpdate();
            int childCount = this.transform.root.childCount;
            // Removes each object directly under this root whose name contains "B_". The loop
            // walks indices downward, and Object.Destroy waits until the end of the frame, so the
            // GetChild indices stay valid for the whole loop.
            for (int i = childCount - 1; i >= 0; i--) if (Boo.Lang.Runtime.RuntimeServices.op_Member("B_", this.transform.root.GetChild(i).gameObject.name)) UnityEngine.Object.Destroy(this.transform.root.GetChild(i).gameObject);
            UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("Part_gem", typeof(UnityEngine.GameObject)), this.transform.position, this.transform.rotation);
            UnityEngine.AudioSource.PlayClipAtPoint(ButnGem6, this.transform.position);
            // AllBuffered keeps the call in the buffer, so players who connect later also receive
            // SetS.
            if (!((HolyTower)BuyOb.GetComponent(typeof(HolyTower))).GradEp) BuyOb.networkView.RPC("SetS", UnityEngine.RPCMode.AllBuffered, new object[0]);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    public void OnMouseOver() => this.renderer.material.color = UnityEngine.Color.yellow;
    public void OnMouseExit() => this.renderer.material.color = UnityEngine.Color.green;
}
[System.Serializable]
public class B_gSell : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject SellOb;
    public UnityEngine.AudioClip ButnGem6;
    private server stFuS;
    private GUI_TEXT sTextS;
    /// <summary>
    /// Refund from the last sale, kept for the message.
    /// </summary>
    private int GSell;
    private HolyTower SellObS;
    private ExtraTowers SellObSE;
    public void Start() {
        stFuS = (server)UnityEngine.GameObject.Find("netWorld").GetComponent(typeof(server));
        sTextS = (GUI_TEXT)UnityEngine.GameObject.Find("gui_texto").GetComponent(typeof(GUI_TEXT));
        this.renderer.material.color = UnityEngine.Color.red;
    }
    public void OnMouseUp() {
        if (SellOb) {
            // Objects whose name contains "E_" are handled as ExtraTowers and refunded at twice
            // their Hpr, so Hpr 30 gives 60.
            if (Boo.Lang.Runtime.RuntimeServices.op_Member("E_", SellOb.name)) {
                SellObSE = (ExtraTowers)SellOb.GetComponent(typeof(ExtraTowers));
                GSell = SellObSE.Hpr * 2;
                stFuS.clOILe = stFuS.clOILe + GSell;
                if (stFuS.Lang == "ru") sTextS.MessAge = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Здание продано за: \n", "...."), (object)GSell); else sTextS.MessAge = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Building saled for: \n", "...."), (object)GSell);
                SellObSE.Destr();
            } else {
                SellObS = (HolyTower)SellOb.GetComponent(typeof(HolyTower));
                // A HolyTower with GradEp set is not sold, but the message is still refreshed and
                // the button still destroyed.
                if (!SellObS.GradEp) {
                    // The refund is Hpr less the 50 that B_gBuy charges, while HTowerP drops by
                    // the full Hpr: Hpr 150 gives 100 back and lowers HTowerP by 150.
                    GSell = SellObS.Hpr - 50;
                    stFuS.clOILe = stFuS.clOILe + GSell;
                    stFuS.HTowerP = stFuS.HTowerP - (GSell + 50);
                    if (stFuS.Lang == "ru") sTextS.MessAge = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Продано за: \n", "...."), (object)GSell); else sTextS.MessAge = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Tower saled for: \n", "...."), (object)GSell);
                    // SetDestroy goes to all peers first; then the networked object is destroyed
                    // and its buffered RPCs are removed by view ID.
                    SellOb.networkView.RPC("SetDestroy", UnityEngine.RPCMode.All, new object[0]);
                    UnityEngine.Network.Destroy(SellOb.gameObject);
                    UnityEngine.Network.RemoveRPCs(SellOb.gameObject.networkView.viewID);
                }
            }
            sTextS.tType = 3;
            sTextS.ReUpdate();
            UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("Part_gem2", typeof(UnityEngine.GameObject)), this.transform.position, this.transform.rotation);
            UnityEngine.AudioSource.PlayClipAtPoint(ButnGem6, this.transform.position);
        }
        // Runs whether or not SellOb was set, so every click removes the sell button.
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public void OnMouseOver() => this.renderer.material.color = UnityEngine.Color.yellow;
    public void OnMouseExit() => this.renderer.material.color = UnityEngine.Color.red;
}
