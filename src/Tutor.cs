/*
 * Tutorial hint that localizes the prompt and then polls each second for a newly dragged holy
 * tower. Once one appears, it shows three messages seven seconds apart.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class Tutor : MonoBehaviour
{
    public Transform Ch;
	public server stFuS;
public void Start () {
Ch = transform.FindChild ("Texto1");
stFuS = GameObject.Find("netWorld").GetComponent<server>();
// Only Russian is replaced here; other languages keep the TextMesh's existing text.
if (stFuS.Lang == "ru") Ch.GetComponent<TextMesh>().text = "Вытяните башню из правого\nверхнего угла экрана\nи поставьте её возле дороги";
StartCoroutine("CloneSelf");
}
/// <summary>
/// Polls by restarting itself after each one second wait, until it finds an A_HolyTowerS(Clone)
/// with DragNew set.
/// </summary>
public IEnumerator CloneSelf () {
	yield return new WaitForSeconds (1);
	GameObject newTower = GameObject.Find("A_HolyTowerS(Clone)");
		if (newTower && newTower.GetComponent<HolyTower>().DragNew == true) {
			animation.Stop("buildhere");
			if (stFuS.Lang == "ru") Ch.GetComponent<TextMesh>().text = "Отлично, эта башня будет\n автоматически стрелять из камня\nв проходящих по дороге врагов"; else Ch.GetComponent<TextMesh>().text = "Well, this tower will\n defense your base\n against danger mushrooms";
			Ch.GetComponent<TextMesh>().characterSize = 0.024f;
			// The 21 seconds match the three seven-second steps, so the object is removed as the
			// last message's wait ends.
			Destroy(gameObject, 21);
			yield return new WaitForSeconds (7.0f);
			if (stFuS.Lang == "ru") Ch.GetComponent<TextMesh>().text = "Можете построить больше башен\nза накопленную вами энергию\nдля надежности защиты"; else Ch.GetComponent<TextMesh>().text = "You may build more towers\n on land for ENERGY\n for better defense";
			yield return new WaitForSeconds (7.0f);
			if (stFuS.Lang == "ru") Ch.GetComponent<TextMesh>().text = "Внизу экрана есть индикатор\nволн, нажимайте на них\nи пройдите их все"; else Ch.GetComponent<TextMesh>().text = "Call more waves as you\n want and get victory\n when beat all creeps";
			yield return new WaitForSeconds (7.0f);
            StopCoroutine("CloneSelf");
			}
		StartCoroutine("CloneSelf");
}
}
