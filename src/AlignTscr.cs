/*
 * Positions and localizes menu objects according to the name of the object it sits on, and spawns
 * further menu prefabs from Resources. Start branches on that name and, when the language setting
 * is "ru", rewrites the texts of named child TextMesh objects. OnMouseDown toggles a GUI2 panel,
 * and each coroutine waits two frames before spawning a panel parented to the main camera.
 */
using UnityEngine;

[System.Serializable]
public class AlignTscr : MonoBehaviour {
	server stFuS;
	
	void Start () {
	// Start fails here without an object named netWorld that carries a server component; CreatGui6
	// also reads stFuS later.
	stFuS  = (server)GameObject.Find("netWorld").GetComponent(typeof(server));
	if (gameObject.name == "GUI" && stFuS.LEVEL == 0)
	{
	
	// The GUI3 panel sits 1.74 lower on z than the camera and is parented to it so it moves with
	// the view.
	GameObject GUI3 = (GameObject)Instantiate(Resources.Load("GUI3", typeof(GameObject)), Camera.main.transform.position - new Vector3(0,0,1.74f), transform.rotation);
	GUI3.transform.parent = Camera.main.gameObject.transform;
	
	if(stFuS.Lang == "ru")
	{
	((TextMesh)GUI3.transform.FindChild("B_gui3_1").FindChild("Texto1").GetComponent(typeof(TextMesh))).text = "Апгрэйды";
	((TextMesh)GUI3.transform.FindChild("B_gui3_2").FindChild("Texto2").GetComponent(typeof(TextMesh))).text = "Статы";
	((TextMesh)GUI3.transform.FindChild("B_gui3_3").FindChild("Texto3").GetComponent(typeof(TextMesh))).text = "Опции";	
	((TextMesh)GUI3.transform.FindChild("B_gui3_4").FindChild("Texto4").GetComponent(typeof(TextMesh))).text = "Выход";
	}
	
	// Destroy takes effect after this frame, so the other name checks below still run, but none of
	// them match GUI.
	Destroy(gameObject);
		
	}
	
	if (gameObject.name == "LGui(Clone)")
	{
	// Centres the panel on screen at a depth of the camera's z minus 2.6.
	transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f,Camera.main.transform.position.z - 2.6f));
	if(stFuS.Lang == "ru")
	((TextMesh)transform.FindChild("LGuiT").FindChild("tText").GetComponent(typeof(TextMesh))).text = "Камни - это управляемые источники силы, заряжаемые \nэнергией, поэтому являются идеальным оружием. Каждый \nуровень содержит свой набор цветных камней. \nВы можете отключить появление камня для прибавки \n+5 полимеров в награду после победы. Список некоторых камней: \n";
	

	}
	
	
	if (gameObject.name == "LGui2(Clone)" && stFuS.Lang == "ru")
	{
	((TextMesh)transform.FindChild("txt1").GetComponent(typeof(TextMesh))).text = "Сбросить игру?";
	((TextMesh)transform.FindChild("txt2").GetComponent(typeof(TextMesh))).text = "Прогресс будет обнулен. Подтвердить?";
	
	
	}
	
	
	if (gameObject.name == "GUIv(Clone)")
	{
	transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f,transform.position.z));
	
	
	// Overrides z with the Camera(Clone) object's z minus 1.08, keeping x and y from the
	// screen-centre conversion above.
	float newZ =  GameObject.Find("Camera(Clone)").gameObject.transform.position.z - 1.08f;
	Vector3 position = transform.position;
	position.z = newZ;
	transform.position = position;
	}



}

void OnMouseDown () {
if (gameObject.name == "GUI")
{
	// A click creates GUI2 when none exists in the scene and destroys the existing one otherwise.
	if (!GameObject.Find("GUI2(Clone)"))
	{
	GameObject GUI2 = (GameObject)Instantiate(Resources.Load("GUI2", typeof(GameObject)), transform.position, transform.rotation);
	if (Camera.main.orthographic == true)
	{
		// With an orthographic main camera the panel is scaled by MainCamera.OrSize.
		GUI2.transform.localScale = GUI2.transform.localScale * MainCamera.OrSize;
	}
	GUI2.transform.parent = gameObject.transform ;
	}
	else
	{
		Destroy(GameObject.Find("GUI2(Clone)"));
	}
}
}
	
	public System.Collections.IEnumerator CreatGui4()
	{
	yield return null;
	yield return null;
	// GUI4 is centred horizontally at 58% of screen height, 2.4 lower on z than the camera.
	GameObject GUI4 = (GameObject)Instantiate(Resources.Load("GUI4", typeof(GameObject)), Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.58f,Camera.main.transform.position.z - 2.4f)), transform.rotation);
	GUI4.transform.parent = Camera.main.gameObject.transform;
	}
	
	public System.Collections.IEnumerator CreatGui5()
	{
	yield return null;
	yield return null;
	// Same pattern at 55% of screen height, 2.86 lower on z than the camera.
	GameObject GUI5 = (GameObject)Instantiate(Resources.Load("GUI5", typeof(GameObject)), Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.55f,Camera.main.transform.position.z - 2.86f)), transform.rotation);
	GUI5.transform.parent = Camera.main.gameObject.transform;
	}
	
		public System.Collections.IEnumerator CreatGui6()
	{
	yield return null;
	yield return null;
	GameObject GUI6 = (GameObject)Instantiate(Resources.Load("GUI6", typeof(GameObject)), Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.58f,Camera.main.transform.position.z - 2.4f)), transform.rotation);
	
	// Relies on Start having set stFuS; the texts are replaced before the panel is parented to the
	// camera.
	if(stFuS.Lang == "ru")
	{
	((TextMesh)GUI6.transform.FindChild("Texto").GetComponent(typeof(TextMesh))).text = "Опции";
	((TextMesh)GUI6.transform.FindChild("Texto1").GetComponent(typeof(TextMesh))).text = "Имя";
	((TextMesh)GUI6.transform.FindChild("Texto2").GetComponent(typeof(TextMesh))).text = "Низкополигональные мобы";
	((TextMesh)GUI6.transform.FindChild("Texto3").GetComponent(typeof(TextMesh))).text = "Индикатор здоровья";	
	((TextMesh)GUI6.transform.FindChild("Texto4").GetComponent(typeof(TextMesh))).text = "Индикатор урона";
	((TextMesh)GUI6.transform.FindChild("Texto5").GetComponent(typeof(TextMesh))).text = "Музыка";	
	((TextMesh)GUI6.transform.FindChild("Texto6").GetComponent(typeof(TextMesh))).text = "Громкость";
	((TextMesh)GUI6.transform.FindChild("Texto7").GetComponent(typeof(TextMesh))).text = "Кровь на земле";
	((TextMesh)GUI6.transform.FindChild("Texto8").GetComponent(typeof(TextMesh))).text = "Тени";
	((TextMesh)GUI6.transform.FindChild("Texto9").GetComponent(typeof(TextMesh))).text = "Солнце ярче";
	((TextMesh)GUI6.transform.FindChild("Texto10").GetComponent(typeof(TextMesh))).text = "3D окружение";
	}
	
	GUI6.transform.parent = Camera.main.gameObject.transform;
	}
}
