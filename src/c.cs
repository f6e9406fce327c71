/// <summary>
/// Sets this object's particle emission rate to the given amount, with the int used as the float
/// rate.
/// </summary>
[System.Serializable]
public class c : UnityEngine.MonoBehaviour {
    public void Acid(int amount) => this.particleSystem.emissionRate = amount;
}
