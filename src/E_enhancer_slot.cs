/// <summary>
/// Drop target whose bNum is the slot index that parts store as curPos.
/// </summary>
[System.Serializable]
public class E_enhancer_slot : UnityEngine.MonoBehaviour {
    public int bNum;
    public void Start() {
    }
}
