/*
 * Fills the attached TextMesh. It is cleared to a single space first, then type 3 shows MessAge,
 * and type 2 and all other types stay blank.
 */
using UnityEngine;

#pragma warning disable 109

#pragma warning disable 219

#pragma warning disable 168

#pragma warning disable 162

[System.Serializable]
public class GUI_TEXT : MonoBehaviour
{
	public string Creep_typeS;
	public string Creep_typeN;
	public string MessAge;
	string AdvStr;
	public int tType;
	public AudioClip ButnGem4;
	
	public GUI_TEXT()
	{
		this.Creep_typeS = " ";
		this.Creep_typeN = " ";
		this.MessAge = " ";
	}
	
	public virtual void Start()
	{
		this.ReUpdate();
	}
	
	/// <summary>
	/// ReUpdate can be called again after MessAge changes to refresh the text shown.
	/// </summary>
	public virtual void ReUpdate()
	{
		((TextMesh)this.GetComponent(typeof(TextMesh))).text = " ";
		if (this.tType == 2)
		{
			return;
		}
		if (this.tType == 3)
		{
			((TextMesh)this.GetComponent(typeof(TextMesh))).text = this.MessAge.ToString();
		}
	}
	
	public virtual void Main()
	{
	}
}
