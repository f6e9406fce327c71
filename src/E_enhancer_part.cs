/// <summary>
/// Drag-and-drop item for an enhancement panel, backed by a nine-value record per slot in the
/// server's partSlotsArrayTemp: rarity, upgrades done, upgrade limit, and three id/value pairs.
/// OnMouseDown saves the starting slot and position and loads that slot's record through
/// getTriVars, which also works out cost and sale price and writes a description to the "E_texto"
/// TextMesh. OnMouseUp casts a ray along -z from the drop point. Depending on what it hits, the
/// part moves to a slot, swaps with another part, is sold, is upgraded or goes back, and
/// ECreaSlotsUpdate then runs. Network clients cannot drag.
/// </summary>
[System.Serializable]
public class E_enhancer_part : UnityEngine.MonoBehaviour {
    private UnityEngine.RaycastHit hit;
    private UnityEngine.GameObject sHitOB;
    private UnityEngine.GameObject sHitOBTri;
    private UnityEngine.GameObject sHitOBSlot;
    private UnityEngine.GameObject stFu;
    private server stFuS;
    /// <summary>
    /// Snapshot of this part's slot record taken by getTriVars; a drop writes it into the target
    /// slot.
    /// </summary>
    private UnityScript.Lang.Array tempArr;
    public E_enhancer_part sHitOBTriS;
    public E_enhancer_slot sHitOBSlotS;
    /// <summary>
    /// Slot index the part now occupies; curPost and curPositionT keep the slot index and world
    /// position from the start of a drag, used to clear or restore the old place.
    /// </summary>
    public int curPos;
    public UnityEngine.Vector3 curPositionT;
    public int curPost;
    /// <summary>
    /// Object found by name in Start whose TextMesh getTriVars fills.
    /// </summary>
    public UnityEngine.GameObject GT2;
    /// <summary>
    /// tRar to tVal3 mirror record positions 0 to 8; tCost and tSale are derived from them.
    /// </summary>
    public int tRar;
    public int tCurup;
    public int tLimup;
    public int tId1;
    public float tVal1;
    public int tId2;
    public float tVal2;
    public int tId3;
    public float tVal3;
    public int tCost;
    public int tSale;
    public void Awake() {
        stFu = UnityEngine.GameObject.Find("netWorld");
        stFuS = (server)stFu.GetComponent(typeof(server));
    }
    public void Start() => GT2 = UnityEngine.GameObject.Find("E_texto");
    /// <summary>
    /// Turns colori into a color and an emissive texture named "Tripart" plus colori rounded. For
    /// 0.35: red 0.077, green 1.723 scaled to 0.517, blue 0.4 × (0.077 − 1.723) = −0.658 scaled to
    /// −0.263, texture Tripart0.
    /// </summary>
    public void Recolor(float colori) {
        float red = 0.22f * colori;
        float green = 1.8f - red;
        float blue = 0.4f * (red - green);
        this.renderer.material.color = new UnityEngine.Vector4(red, green * 0.3f, blue * 0.4f, 1f);
        this.renderer.materials[0].SetTexture("_Illum", (UnityEngine.Texture)UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition("Tripart", (object)UnityEngine.Mathf.RoundToInt(colori)), typeof(UnityEngine.Texture)));
    }
    public void OnMouseDown() {
        curPositionT = this.transform.position;
        curPost = curPos;
        // Loading here fixes tempArr and tCost to the record as it stood when the drag began, and
        // OnMouseUp relies on that.
        getTriVars(true);
        UnityEngine.AudioSource.PlayClipAtPoint((UnityEngine.AudioClip)UnityEngine.Resources.Load("trip1", typeof(UnityEngine.AudioClip)), this.transform.position);
    }
    public void OnMouseUp() {
        // The ray starts at the part's drop point; what it hits picks the action, and a miss sends
        // the part back to where the drag began.
        if (UnityEngine.Physics.Raycast(this.transform.position, new UnityEngine.Vector3(0, 0, -1) * 2, out hit)) {
            sHitOB = hit.collider.gameObject;
            if (Boo.Lang.Runtime.RuntimeServices.op_Member("E_enhancer_slot", sHitOB.name)) {
                sHitOBSlotS = (E_enhancer_slot)sHitOB.GetComponent(typeof(E_enhancer_slot));
                curPos = sHitOBSlotS.bNum;
                // Only a move to a different slot rewrites records: the snapshot goes to the new
                // slot and the old slot becomes all zeros.
                if (curPos != curPost) {
                    stFuS.partSlotsArrayTemp[curPos] = tempArr;
                    stFuS.partSlotsArrayTemp[curPost] = new float[]{0, 0, 0, 0, 0f, 0, 0f, 0, 0f};
                }
                this.transform.position = sHitOB.transform.position;
                this.transform.parent = sHitOB.transform;
                UnityEngine.AudioSource.PlayClipAtPoint((UnityEngine.AudioClip)UnityEngine.Resources.Load("trip2", typeof(UnityEngine.AudioClip)), this.transform.position);
            } else if (sHitOB.name == "E_enhancer_part(Clone)") {
                sHitOBTriS = (E_enhancer_part)sHitOB.GetComponent(typeof(E_enhancer_part));
                UnityEngine.Transform oldParent = this.transform.parent;
                // Swap with the hit part. Here curPos still equals curPost, so the other part's
                // record moves into this part's starting slot and this part's snapshot into the
                // other slot. The two parts then trade slot indices, parents and positions, and
                // the other part takes the saved starting position.
                stFuS.partSlotsArrayTemp[curPos] = stFuS.partSlotsArrayTemp[sHitOBTriS.curPos];
                curPos = sHitOBTriS.curPos;
                stFuS.partSlotsArrayTemp[sHitOBTriS.curPos] = tempArr;
                sHitOBTriS.curPos = curPost;
                this.transform.parent = sHitOB.transform.parent;
                this.transform.position = sHitOB.transform.position;
                sHitOB.transform.position = curPositionT;
                sHitOB.transform.parent = oldParent;
                UnityEngine.AudioSource.PlayClipAtPoint((UnityEngine.AudioClip)UnityEngine.Resources.Load("trip2", typeof(UnityEngine.AudioClip)), this.transform.position);
            } else if (sHitOB.name == "E_enhancer_btn2") {
                // Selling credits tSale, computed when the drag began, and empties the starting
                // slot.
                stFuS.SCORES_MONTEMP = stFuS.SCORES_MONTEMP + tSale;
                stFuS.partSlotsArrayTemp[curPost] = new float[]{0, 0, 0, 0, 0f, 0, 0f, 0, 0f};
                UnityEngine.Object.Destroy(this.gameObject);
                // Destroy is deferred, so this still runs. curPos is the starting slot, now
                // zeroed, so the text shows an empty record with cost and sale of 1.
                getTriVars(true);
                UnityEngine.AudioSource.PlayClipAtPoint((UnityEngine.AudioClip)UnityEngine.Resources.Load("trip4", typeof(UnityEngine.AudioClip)), this.transform.position);
            } else if (sHitOB.name == "E_enhancer_btn") {
                // An upgrade needs SCORES_MONTEMP of at least tCost and tCurup below tLimup;
                // otherwise the part only goes back to its start.
                if (stFuS.SCORES_MONTEMP >= tCost && tCurup < tLimup) {
                    // Each value with a nonzero id grows by 0.0075 plus 12 percent of itself, so
                    // 0.10 becomes 0.1195. If any line has id 6, all three values then rise
                    // another 25 percent.
                    if (tId1 != 0) tVal1 += 0.0075f + (tVal1 * 0.08f + tVal1 * 0.04f);
                    if (tId2 != 0) tVal2 += 0.0075f + (tVal2 * 0.08f + tVal2 * 0.04f);
                    if (tId3 != 0) tVal3 += 0.0075f + (tVal3 * 0.08f + tVal3 * 0.04f);
                    if (tId1 == 6 || tId2 == 6 || tId3 == 6) {
                        tVal1 *= 1.25f;
                        tVal2 *= 1.25f;
                        tVal3 *= 1.25f;
                    }
                    // The new record raises rarity by 2 and the upgrade count by 1, keeping the
                    // limit and the ids.
                    stFuS.partSlotsArrayTemp[curPost] = new float[]{tRar + 2, tCurup + 1, tLimup, tId1, tVal1, tId2, tVal2, tId3, tVal3};
                    // tCost still holds the price from before the upgrade here; getTriVars on the
                    // next line recomputes it from the new record.
                    stFuS.SCORES_MONTEMP = stFuS.SCORES_MONTEMP - tCost;
                    getTriVars(true);
                    // tRar now holds the raised rarity, so a part upgraded from rarity 2 is
                    // recolored with (4 + 3) × 0.05 = 0.35.
                    Recolor((tRar + 3) * 0.05f);
                    UnityEngine.AudioSource.PlayClipAtPoint((UnityEngine.AudioClip)UnityEngine.Resources.Load("trip3", typeof(UnityEngine.AudioClip)), this.transform.position);
                }
                this.transform.position = curPositionT;
            } else this.transform.position = curPositionT;
            // Runs after every hit, including hits that only sent the part back.
            stFuS.ECreaSlotsUpdate(false);
        } else this.transform.position = curPositionT;
    }
    /// <summary>
    /// Reads the record at curPos, not curPost, so callers must first set curPos to the slot they
    /// mean.
    /// </summary>
    public void getTriVars(bool showText) {
        object slotData = stFuS.partSlotsArrayTemp[curPos];
        // Records that this class writes as float[] are coerced to a UnityScript Array before
        // indexing.
        if (!(slotData is UnityScript.Lang.Array)) slotData = Boo.Lang.Runtime.RuntimeServices.Coerce(slotData, typeof(UnityScript.Lang.Array));
        tempArr = (UnityScript.Lang.Array)slotData;
        tRar = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(tempArr[0]);
        tCurup = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(tempArr[1]);
        tLimup = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(tempArr[2]);
        tId1 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(tempArr[3]);
        tVal1 = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(tempArr[4]);
        tId2 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(tempArr[5]);
        tVal2 = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(tempArr[6]);
        tId3 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(tempArr[7]);
        tVal3 = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(tempArr[8]);
        // Cost and sale grow with rarity times the sum of the three values and are truncated to
        // int: rarity 2 with values 0.25, 0.25 and 0 gives cost 1 + 2 × 1.5 = 4 and sale 1 + 2 ×
        // 2.5 = 6.
        tCost = (int)(1 + tRar * ((tVal1 + tVal2 + tVal3) * 3));
        tSale = (int)(1 + tRar * ((tVal1 + tVal2 + tVal3) * 5));
        if (showText) {
            string text = null;
            string costLine = null;
            string line1 = null;
            string line2 = null;
            string line3 = null;
            string name1 = null;
            string name2 = null;
            string name3 = null;
            // The cost line is built only while upgrades remain, that is while tCurup differs from
            // tLimup.
            if (tCurup != tLimup) if (stFuS.Lang == "ru") costLine = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Стоимость: ", (object)tCost), "\n"); else costLine = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Improve cost: ", (object)tCost), "\n");
            // Property lines appear only for nonzero ids and show the value floored to a whole
            // percent, so 0.1195 reads 11%.
            if (tId1 != 0) {
                name1 = getTypeId(tId1);
                line1 = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(name1, UnityEngine.Mathf.FloorToInt(tVal1 * 100).ToString("F0")), "%\n");
            }
            if (tId2 != 0) {
                name2 = getTypeId(tId2);
                line2 = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(name2, UnityEngine.Mathf.FloorToInt(tVal2 * 100).ToString("F0")), "%\n");
            }
            if (tId3 != 0) {
                name3 = getTypeId(tId3);
                line3 = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(name3, UnityEngine.Mathf.FloorToInt(tVal3 * 100).ToString("F0")), "%\n");
            }
            // "ru" selects Russian labels; any other Lang gets English.
            if (stFuS.Lang == "ru") text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Значение: ", (object)tRar), "\n"), "Улучшения: "), (object)tCurup), "/"), (object)tLimup), "\n"), costLine), "Переплав: "), (object)tSale), "\n"), "\n"), "Свойства: "), "\n"), line1), line2), line3); else text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Value: ", (object)tRar), "\n"), "Ugrades: "), (object)tCurup), "/"), (object)tLimup), "\n"), costLine), "Alloy: "), (object)tSale), "\n"), "\n"), "Tripart properties: "), "\n"), line1), line2), line3);
            ((UnityEngine.TextMesh)GT2.GetComponent(typeof(UnityEngine.TextMesh))).text = text;
        }
    }
    /// <summary>
    /// Returns the localized label for ids 0 to 20 followed by " +"; for any other id, label is
    /// still null when " +" is added.
    /// </summary>
    public string getTypeId(int typeId) {
        string label = null;
        if (typeId == 0) if (stFuS.Lang == "ru") label = "-Что тут?"; else label = "-Unknown";
        if (typeId == 1) if (stFuS.Lang == "ru") label = "-Урон камней"; else label = "-Damage for moonstones";
        if (typeId == 2) if (stFuS.Lang == "ru") label = "-Скидка цены башен"; else label = "-Lower tower price";
        if (typeId == 3) if (stFuS.Lang == "ru") label = "-Увел.полимеров"; else label = "-Poly gain";
        if (typeId == 4) if (stFuS.Lang == "ru") label = "-Увел.враж.энергии"; else label = "-Creeps EValues";
        if (typeId == 5) if (stFuS.Lang == "ru") label = "-Урон бочек"; else label = "-Damage for barrels";
        if (typeId == 6) if (stFuS.Lang == "ru") label = "-Собиратель света"; else label = "-Sun Receiver";
        if (typeId == 7) if (stFuS.Lang == "ru") label = "-Молнии и мрак"; else label = "-Lightning and dark";
        if (typeId == 8) if (stFuS.Lang == "ru") label = "-Броня базы"; else label = "-Armor to base";
        if (typeId == 9) if (stFuS.Lang == "ru") label = "-Кислотный дождь"; else label = "-Acid rain amount";
        if (typeId == 10) if (stFuS.Lang == "ru") label = "-Кислотный снег"; else label = "-Acid snow amount";
        if (typeId == 11) if (stFuS.Lang == "ru") label = "-Стартовая энергия"; else label = "-Energy on start";
        if (typeId == 12) if (stFuS.Lang == "ru") label = "-Урон червям"; else label = "-Dmg to worms";
        if (typeId == 13) if (stFuS.Lang == "ru") label = "-Урон грибам"; else label = "-Dmg to mushrooms";
        if (typeId == 14) if (stFuS.Lang == "ru") label = "-Урон улиткам"; else label = "-Dmg to snails";
        if (typeId == 15) if (stFuS.Lang == "ru") label = "-Урон воздушным"; else label = "-Dmg to birds";
        if (typeId == 16) if (stFuS.Lang == "ru") label = "-Урон волчьим"; else label = "-Dmg to wolfs";
        if (typeId == 17) if (stFuS.Lang == "ru") label = "-Урон зомбям"; else label = "-Dmg to zombies";
        if (typeId == 18) if (stFuS.Lang == "ru") label = "-Урон быстроходам"; else label = "-Weaken swarms";
        if (typeId == 19) if (stFuS.Lang == "ru") label = "-Враги медленнее"; else label = "-Slower all creeps";
        if (typeId == 20) label = "-   ";
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(label, " +");
    }
    public void OnMouseDrag() {
        // On a network client the part stays put while the mouse moves.
        if (UnityEngine.Network.peerType == UnityEngine.NetworkPeerType.Client) return;
        // Camera z minus 2.87 is passed as the depth for ScreenToWorldPoint, so the part follows
        // the cursor at that depth.
        this.transform.position = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, UnityEngine.Camera.main.transform.position.z - 2.87f));
    }
}
