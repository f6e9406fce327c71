/*
 * Controls one networked enemy that walks a chain of scene objects named "Targeter" plus a number,
 * takes damage and status effects, and shows its stats when clicked. STARTE sets its stats, mesh
 * and first waypoint and starts the timed loops. Update then moves it every frame, while
 * SlowUpdate (every 0.2 s) and, on the server, SlowUpdate2 (every second) advance waypoints,
 * recover slowness and apply poison and acid. The server's loops call Heal and push outcomes to
 * every peer through RPCs: TID for waypoint changes, HealSent after each hit, and Destr when
 * health runs out. Pause state, damage modifiers and option flags come from the server component
 * found in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class V_mob : MonoBehaviour {
	
	/// <summary>
	/// Heal lowers this and broadcasts the result; HealSent then copies the server's value on every
	/// peer.
	/// </summary>
	public float HEALTH;
	/// <summary>
	/// Starting health from STARTE; HealSent divides the current health by it to tint the hit
	/// plane.
	/// </summary>
	public float HEALTHm;
	public int ARMOR;
	public int TypeModel; //тип (вид) модели
	public int Type; //сила
	public Vector3 cColor;
	public int Level; //уровень
	public int Value;
	public bool ClicK; //клик по мобу
	public bool setSlo; //применён слоу
	/// <summary>
	/// Update multiplies moveSpeed by this; SetFreeze lowers it to no less than 0.06, and
	/// SlowUpdate raises it again while it is below 0.96.
	/// </summary>
	public float Freeze; // Замедление
	public float moveSpeed; // Скорость передвижения
	public float PoisoneDMG; //Отравление
	public string TypeStr; //Характеристики в строковом представлении
	private server stFuS; //база
	public GameObject CrT; //выделение
	private GameObject target; //цель kachal
	private Transform myTransform; // transform
	public Transform mybone; // кость для вращения
	/// <summary>
	/// Number appended to "Targeter" to find the current waypoint; 999 is assigned when the reached
	/// waypoint has CrosS set.
	/// </summary>
	public int TiD = 1; //цель
	private GameObject sText;
	private GUI_TEXT sTextS;
	private float dist;

	private GameObject helpObject; //помошник
	private GameObject helpObject2; //помошник
	private Transform hT; //помошник трансформ
	private Transform hTc; //помошник трансформ
	/// <summary>
	/// Running write index into brushUV_Tex, kept between calls and reset to 0 at the end of
	/// PaintBrushTex.
	/// </summary>
	private int i;
	private Color[] brushUV_Tex;
	private Vector2 pixelUV_Tex;
	public Texture2D baseTexture_Tex; //Текстура на мобе
	public Texture2D paintTexture; //Текстура от мобов
	/// <summary>
	/// Set by Destr on the server; afterwards Heal and the no-target countdown no longer trigger
	/// destruction.
	/// </summary>
	public bool TRY; //на удаление
	public Targeter TargeterS;
	public GameObject Gcross;
	public Targeter TargeterS2;
	private RaycastHit hit; //raycast
	private GameObject sText2;// текст характеристики
	/// <summary>
	/// Lower bound for the random next waypoint of TypeModel 10, raised by one at each waypoint
	/// reached.
	/// </summary>
	private int TiDshift; // смена направления драгонов
	/// <summary>
	/// SlowUpdate ticks left before a mob without a target is removed; starting at 10 it goes below
	/// 0 after 11 ticks, about 2.2 s.
	/// </summary>
	private int demolish;
	/// <summary>
	/// Captured in Start; Update multiplies each look rotation by it so the bone keeps its modelled
	/// offset.
	/// </summary>
	private Quaternion initialRotation;

	public void Awake () {
		// Default strength until STARTE assigns the real one; if Start runs first, its size factor
		// is 0.6 + 0.3 = 0.9.
		Type = 1;
		demolish = 10;
		myTransform = transform;
		// Stays stopped until toClP plays it for a poison tick.
		gameObject.GetComponent(typeof(ParticleSystem)).particleSystem.Stop();
		stFuS = (server)GameObject.Find("netWorld").GetComponent(typeof(server));
	}
	public void Start () {
		particleSystem.startSize = particleSystem.startSize + Type*0.1f;
		myTransform.localScale  *= 0.6f + Type*0.3f;
		//загружаем rotation
		if(mybone != null) initialRotation = mybone.rotation;
	}
	public void OnMouseDown () {
		sText = GameObject.Find("gui_texto");
		if (sText!=null) {
			sTextS = (GUI_TEXT)sText.GetComponent(typeof(GUI_TEXT));
		}
		sText2 = GameObject.Find("gui_texto2b");
		if (sText2!=null) {
			//убираем характеристики
			((GUI_TEXT2)sText2.GetComponent(typeof(GUI_TEXT2))).TIP = 0;
		}
		V_mob mob;
		var index = 0;
		// Clears the selected flag on all mobs so that only this one keeps refreshing the text
		// panel.
		var enemies = GameObject.FindGameObjectsWithTag("En");
		for (var count = enemies.Length; index < count; index++) {
			if (enemies[index].name.Contains("V_mob")) {
				mob = (V_mob)enemies[index].GetComponent(typeof(V_mob));
				if (mob.ClicK) {
					mob.ClicK = false;
				}
			}
		}
		// Removes the previous selection marker before a new one is parented to this mob.
		Destroy(GameObject.Find("Targeter2(Clone)"));
		CrT = (GameObject)Instantiate(Resources.Load("Targeter2", typeof(GameObject)), myTransform.position, myTransform.rotation);
		CrT.transform.parent = gameObject.transform;
		CrT.transform.localScale = CrT.transform.localScale*1.6f;
		// SlowUpdate keeps redrawing the panel only while tType stays 2 and ClicK is true.
		sTextS.tType = 2;
		ClicK = true;
		TextSend();
	}
	public void Update () {
		if(stFuS.gPause) return;
		if (target!=null) {
			// Step length is moveSpeed*Freeze*deltaTime, so Freeze 0.5 halves the speed;
			// MoveTowards never steps past the target.
			myTransform.position = Vector3.MoveTowards(myTransform.position, target.transform.position, moveSpeed*Freeze*Time.deltaTime);
			// Turns toward the target by at most 1.4*moveSpeed*deltaTime radians per frame, with
			// +z as the up axis.
			myTransform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(myTransform.forward, target.transform.position - myTransform.position, Time.deltaTime*moveSpeed*1.4f, 0), new Vector3(0, 0, 1));
			//крутим
			if(mybone!=null){
				// Blend factor Type*0.6*deltaTime, so stronger mobs swing their bone faster.
				mybone.rotation = Quaternion.Lerp(mybone.rotation, Quaternion.LookRotation((target.transform.position-mybone.position)*1.001f, new Vector3(0, 1, 0))*initialRotation, Type * 0.6f * Time.deltaTime);
			} 
		}
	}
	public IEnumerator SlowUpdate () {
		// Reschedules itself before the pause check, so the loop keeps ticking while paused and
		// resumes work afterwards.
		yield return new WaitForSeconds(0.2f);
		StartCoroutine("SlowUpdate");
		if(stFuS.gPause) yield break;
		if(ClicK){
			if(sTextS.tType == 2) TextSend();
		} //перерисовка
		// With Type 1 the step is 0.0018, so climbing from the 0.06 floor to 0.96 takes about 500
		// ticks, roughly 100 s; the last step may end slightly above 0.96.
		if (Freeze<0.96f) Freeze = Freeze + Type*0.0018f; //от 1 до 0.06 за 10сек - 44 итерации
		// Waypoint changes and the no-target removal run on the server; clients follow through the
		// TID RPC.
		if(Network.peerType==NetworkPeerType.Server){
			if (target!=null) {
				// Squared distance, so the 0.06 threshold means about 0.245 units.
				dist = (myTransform.position - target.transform.position).sqrMagnitude;
				
				//установка следующей цели
				if (dist<0.06f) {
					if(TypeModel==10){
						TiDshift++;
						// The integer Random.Range excludes its upper bound: with TiDshift 3 and
						// TiDsum 8 the result is 3 to 7.
						TiD = Random.Range(TiDshift, stFuS.TiDsum);
					} else {
						TiD = TiD+1;
					}
					if (target != null) {
						// target still points at the waypoint just reached; it is replaced when
						// the TID RPC below runs.
						TargeterS = (Targeter)target.GetComponent(typeof(Targeter));
						if (TargeterS.CrosS) {
							target = null;
							// Unless an object named Targeter999 exists, TID will leave target
							// null and the mob falls into the removal countdown.
							TiD = 999;
						}
						if (setSlo != true) {
							// Holds when 2*HEALTH exceeds OIL*ExtraArmor, e.g. OIL 100 and
							// ExtraArmor 1 require more than 50 health; setSlo limits this to once
							// per mob.
							if (HEALTH > stFuS.OIL*stFuS.ExtraArmor-HEALTH) {
								Gcross = GameObject.Find("Targeter"+(TiD+1));
								if (Gcross!=null) { //если следующий таргетер не пустой
									TargeterS2 = (Targeter)Gcross.GetComponent(typeof(Targeter));
									if (TargeterS2.CrosS) {
										// ToClR(false) skips its effect once stFuS.setSlow is
										// true, so the effect shows only if it is handled before
										// SetSlow(true).
										networkView.RPC("ToClR", RPCMode.All, false);
										stFuS.networkView.RPC("SetSlow", RPCMode.All, true);
										setSlo = true;
									}
								}
								// Excludes the branch above: it runs only when no next waypoint
								// exists at all.
								if(GameObject.Find("Targeter"+(TiD+1))==null) {
									networkView.RPC("ToClR", RPCMode.All, false);
									stFuS.networkView.RPC("SetSlow", RPCMode.All, true);
									setSlo = true;
								}
							}
						}
						// Sends the server position too, so each peer snaps the mob to it and
						// drift between peers is removed.
						networkView.RPC("TID", RPCMode.All, TiD, myTransform.position);
					}
				}
			} else {
				if (HEALTH >= 0 && TRY != true) {
					demolish--;//демоляция
					if(demolish < 0){
						// Example: HEALTH 50.7 gives Value -50; a non-positive Value sends Destr
						// down its SetUpd branch instead of paying a reward.
						Value = (int)HEALTH;
						Value = Value * (-1);
						networkView.RPC("ToClR", RPCMode.All, true);
						// Twice the health before modifiers, so any modifier of at least 0.5
						// kills; otherwise demolish stays negative and this repeats every tick.
						Heal(HEALTH*2, 0);
					}
				}
			}
		}
	}
	public IEnumerator SlowUpdate2 () {//ежесекундное обновление полезное
		// Started on the server in STARTE.
		yield return new WaitForSeconds(1);
		StartCoroutine("SlowUpdate2");
		if(stFuS.gPause) yield break;
		//отрава
		if (PoisoneDMG>0) {
			// toClP runs on every peer and multiplies PoisoneDMG by 0.9, so one dose of 10 fades
			// as 10, 9, 8.1 and so on.
			networkView.RPC("toClP", RPCMode.All);
			Heal(PoisoneDMG, 0);
		}
		//кислота
		if (HEALTH>0 && stFuS.AcidR>0) {
			// A share of current health: AcidR 10 with Impro_acr 1 takes 0.6% per second before
			// Heal's modifiers, so the loss shrinks as health drops.
			Heal((HEALTH*(stFuS.AcidR*0.0006f*stFuS.Impro_acr)), 0);
		}
	}
	[RPC]
	public void TID (int X1, Vector3 X2) {
		TiD = X1;
		myTransform.position = X2;
		// GameObject.Find returns null when no waypoint has this number, leaving the mob without a
		// target.
		target = GameObject.Find("Targeter"+TiD); //назначение цели
	}
	[RPC]
	public void SetBubble (float X1) {
		//при попадании gembubble, генерирует её
		if(myTransform.Find("GemSBubble(Clone)")==null) {
			// One bubble per mob; hits while a bubble is attached are ignored, and X1 is added to
			// the prefab's own DMG.
			GameObject Cr = (GameObject)Instantiate(Resources.Load("GemSBubble", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0));
			Cr.transform.parent = myTransform;
			((GemSBubble)Cr.GetComponent(typeof(GemSBubble))).DMG = ((GemSBubble)Cr.GetComponent(typeof(GemSBubble))).DMG + X1;
		}
	}
	[RPC]
	public void SetFire (float X1) {
		//при попадании gemfire, генерирует её
		if(myTransform.Find("GemSFire(Clone)")==null) {
			// Same one-per-mob rule as the bubble, but DMG is replaced by X1 rather than added.
			GameObject Cr = (GameObject)Instantiate(Resources.Load("GemSFire", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0));
			Cr.transform.parent = myTransform;
			((GemSFire)Cr.GetComponent(typeof(GemSFire))).DMG = X1;
			((GemSFire)Cr.GetComponent(typeof(GemSFire))).Parente = true;
		}
	}
	[RPC]
	public void SetLaser (NetworkViewID X1, float X2) {
		//при попадании laser
			GameObject Cr = (GameObject)Instantiate(Resources.Load("GemSLaser", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0));
			Cr.transform.parent = myTransform;
			((GemSLaser)Cr.GetComponent(typeof(GemSLaser))).targ = NetworkView.Find(X1).gameObject.transform.position;
			((GemSLaser)Cr.GetComponent(typeof(GemSLaser))).DMG = X2;
	}
	[RPC]
	public void SetFreeze (float X1) {
		//при попадании freeze
		Freeze = Freeze - (Freeze*(X1/(Type*(TypeModel*1.76f+1)))); // чем меньше тем лучше
		if (Freeze<0.06f) Freeze = 0.06f;
		// The effect appears only for a positive hit and is destroyed after 1 s.
		if (X1>0) Destroy(Instantiate(Resources.Load("Part_gemF", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0)), 1);
	}
	[RPC]
	public void SetPoison (float X1) {
		//при попадании poison
		PoisoneDMG += X1; 
	}
	[RPC]
	public void toClP () {
		particleSystem.Play();
		// The sole place where poison decays; SetPoison only adds to it.
		PoisoneDMG = PoisoneDMG*0.9f; //поступательно уменьшаем количество ядов
	}

	[RPC]
	public void ToClR (bool X1) {
		//Выбор партикла исчезновения
		if(X1){
			if(!stFuS.Basedac) stFuS.Basedac = true;
			GameObject holyTower = GameObject.Find("A_HolyTower");
			if (holyTower!=null) {
				// Burst size is scaled by the tower's eValue when the prefab has a
				// ParticleEmitter; without the tower no burst is spawned.
				var burst = Instantiate(Resources.Load("Part_gemR2", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
				var pe = burst.GetComponent<ParticleEmitter>();
				var tower = holyTower.GetComponent<BTower>();
				if(pe) {
					pe.minSize *= tower.eValue;
					pe.maxSize *= tower.eValue;
				}
			}
		} else {
			if(stFuS.setSlow==false) Instantiate(Resources.Load("Part_gemR2b", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0));
		}
	}
	public void PaintBrushTex (int x, int y, Texture2D texture) {
		//бросание краски из пикселей
		brushUV_Tex = new Color[paintTexture.width * paintTexture.height];
		for(int w=0; w<texture.height; w++) {
			for(int n=0; n<texture.width; n++) {
				// Each pixel is paint*w + base*(1-w) with w = brush alpha*Type*0.7; Type 1 and
				// alpha 1 give 70% paint, taken around the centre (x, y).
				brushUV_Tex[i] = paintTexture.GetPixel(x-(texture.width/2)+n, y-(texture.height/2)+w) * texture.GetPixel(n, w).a*(Type*0.7f) + baseTexture_Tex.GetPixel(x-(texture.width/2)+n, y-(texture.height/2)+w) * (1-(texture.GetPixel(n, w).a*(Type*0.7f)));
				i = i + 1;
			}
		}
		i = 0;
		// Writes the block back at the same centred origin; Apply uploads the changed pixels so
		// they become visible.
		baseTexture_Tex.SetPixels((int)(x-(texture.width*0.5f)), (int)(y-(texture.height*0.5f)), texture.width, texture.height, brushUV_Tex);
		baseTexture_Tex.Apply();
	}
	public void DrawL () {
		//закрасить pow
		if(baseTexture_Tex==null || stFuS.OPT_PFX == false) return;
		// Casts along -z from the mob; RaycastHit.textureCoord is filled in for MeshCollider hits.
		if (Physics.Raycast(myTransform.position, new Vector3(0, 0, -1), out hit)) {
			if (hit.collider.gameObject.name.Contains("L")) {
				pixelUV_Tex = hit.textureCoord;
				// UV from 0 to 1 becomes pixels, e.g. u 0.5 on a 512-wide texture gives 256.
				pixelUV_Tex.x *= baseTexture_Tex.width;
				pixelUV_Tex.y *= baseTexture_Tex.height;
				PaintBrushTex((int)pixelUV_Tex.x, (int)pixelUV_Tex.y, paintTexture);
			}
		}
	}
	public void Heal (float X1, int X2) {
		//восстановление здоровья и брони
		if(TypeModel==0) X1 = X1 * stFuS.Impro_dwr;
		else if(TypeModel==1) X1 = X1 * stFuS.Impro_dwr;
		else if(TypeModel==2) X1 = X1 * stFuS.Impro_dsn;
		else if(TypeModel==3) X1 = X1 * stFuS.Impro_dmu;
		else if(TypeModel==4) X1 = X1 * stFuS.Impro_dmu;
		else if(TypeModel==5) X1 = X1 * stFuS.Impro_dbi;
		else if(TypeModel==6) X1 = X1 * stFuS.Impro_dwo;
		else if(TypeModel==7) X1 = X1 * stFuS.Impro_dzo;
		else if(TypeModel==10) X1 = X1 * stFuS.Impro_dbi;
		// Acid first shrinks current health by a fraction, e.g. AcidS 10 and Impro_acs 1 remove
		// 1.6% on every hit.
		if(stFuS.AcidS>0) HEALTH = HEALTH*(1-stFuS.AcidS*0.0016f*stFuS.Impro_acs);
		HEALTH = HEALTH - X1;
		// Armor is reduced only while above 1 and is floored at 1.
		if (ARMOR > 1) {
			ARMOR = ARMOR - X2;
			if(ARMOR <= 0) ARMOR = 1;
		}
		// Sends the scaled damage, so the floating number shows the value after modifiers.
		networkView.RPC("HealSent", RPCMode.All, HEALTH, ARMOR, X1);
			// TRY prevents a second removal; RemoveRPCs clears this view's buffered calls after
			// the destroy.
			if (HEALTH <= 0 && TRY != true) {
				networkView.RPC("Destr", RPCMode.All);
				Network.Destroy(gameObject);
				Network.RemoveRPCs(gameObject.networkView.viewID);
			}
	}
	[RPC]
	public void HealSent (float X1, int X2, float X3) {
		HEALTH = X1;//синхронное значение
		ARMOR = X2;

		//Помошник-Ударanim
		if(stFuS.OPT_MOBD){
			hTc = myTransform.Find("GUIhC(Clone)");
			if(hTc!=null) Destroy(hTc.gameObject);
			// Any previous number is removed first, so one damage label is attached at a time.
			helpObject = (GameObject)Instantiate(Resources.Load("GUIhC", typeof(GameObject)), myTransform.position+new Vector3(0.64f,0,0), Quaternion.Euler(0,0,0)); //0.64f дополнительное смещение при которой меняется анимация
			((TextMesh)helpObject.GetComponent(typeof(TextMesh))).text = X3.ToString("F0");//количество нанесённого урона
			// The three steps give the label colour (1, 0.1, 0.1), leaving alpha as it was.
			var red = 1.0f;
			var textColorR = helpObject.renderer.material.color;
			textColorR.r = red;
			helpObject.renderer.material.color = textColorR;
			var green = 0.1f;
			var textColorG = helpObject.renderer.material.color;
			textColorG.g = green;
			helpObject.renderer.material.color = textColorG;
			var blue = 0.1f;
			var textColorB = helpObject.renderer.material.color;
			textColorB.b = blue;
			helpObject.renderer.material.color = textColorB;
			helpObject.transform.parent = myTransform; //прикреплям родителя к мобу
		}
		
		//Помошник-Удар
		if(stFuS.OPT_MOBH){
			hT = myTransform.Find("HealPlane(Clone)");
			// Reuses the plane through helpObject2, which holds the plane this instance created.
			if(hT==null){
				helpObject2 = (GameObject)Instantiate(Resources.Load("HealPlane", typeof(GameObject)), myTransform.position+new Vector3(0,0,0.1f), myTransform.rotation);
				helpObject2.transform.parent = myTransform;
				helpObject2.particleSystem.startSize = helpObject2.particleSystem.startSize + Type*0.2f;
				var planeRed = 1.0f;
				var planeColorR =  helpObject2.particleSystem.startColor;
				planeColorR.r = planeRed;
				helpObject2.particleSystem.startColor = planeColorR;
			}
			// X1 here is the new health, not damage: HEALTHm 100 and health 25 give green and blue
			// 0.25, shifting the plane from white toward red.
			var greenShare = X1/HEALTHm;
			var planeColorG =  helpObject2.particleSystem.startColor;
			planeColorG.g = greenShare;
			helpObject2.particleSystem.startColor = planeColorG;
			var blueShare = X1/HEALTHm;
			var planeColorB =  helpObject2.particleSystem.startColor;
			planeColorB.b = blueShare;
			helpObject2.particleSystem.startColor = planeColorB;
			// Emits one particle per HealSent.
			helpObject2.particleSystem.Emit(1);
		}
	}
	public void TextSend () {
		// sText and sText2 are set in OnMouseDown of this instance, so a mob never clicked writes
		// no text.
		if(sText!=null) {
			if(stFuS.Lang=="ru") ((TextMesh)sText.GetComponent(typeof(TextMesh))).text = TypeStr+" ("+Level.ToString()+")"+"\n"+"<color=red>Здоровье: </color>"+HEALTH.ToString("F0")+"\n"+"<color=cyan>Броня: </color>"+ARMOR.ToString("F0")+"\n"+"<color=yellow>Энергия: </color>"+Value.ToString();
			else ((TextMesh)sText.GetComponent(typeof(TextMesh))).text = TypeStr+" ("+Level.ToString()+")"+"\n"+"<color=red>Health: </color>"+HEALTH.ToString("F0")+"\n"+"<color=cyan>Armor: </color>"+ARMOR.ToString("F0")+"\n"+"<color=yellow>Value: </color>"+Value.ToString();
		}
		if(sText2!=null) {
			// Same lookup as in Heal; an unlisted TypeModel leaves 0 and shows -100%.
			var damageMod = 0.0f;
			if(TypeModel==0) damageMod = stFuS.Impro_dwr;
			else if(TypeModel==1) damageMod = stFuS.Impro_dwr;
			else if(TypeModel==2) damageMod = stFuS.Impro_dsn;
			else if(TypeModel==3) damageMod = stFuS.Impro_dmu;
			else if(TypeModel==4) damageMod = stFuS.Impro_dmu;
			else if(TypeModel==5) damageMod = stFuS.Impro_dbi;
			else if(TypeModel==6) damageMod = stFuS.Impro_dwo;
			else if(TypeModel==7) damageMod = stFuS.Impro_dzo;
			else if(TypeModel==10) damageMod = stFuS.Impro_dbi;
			// A modifier of 1.25 is shown as 25%.
			if(stFuS.Lang=="ru") ((TextMesh)sText2.GetComponent(typeof(TextMesh))).text = "Действие усилителей: \n"+"+Урону: "+((damageMod-1)*100).ToString("F0")+"%"+"\n"+"+Энергии: "+((stFuS.Impro_evl-1)*100).ToString("F0")+"%"+"\n"+"+Замедления: "+((stFuS.Impro_ens-1)*100).ToString("F0")+"%"+"\n"+"Характеристики: \n"+"Скорость: "+(moveSpeed*Freeze).ToString("F2")+"\n"+"Замедление: "+Freeze.ToString("F2")+"\n"+"Отравление: "+PoisoneDMG.ToString("F2")+"\n";
			else ((TextMesh)sText2.GetComponent(typeof(TextMesh))).text = "Impr. by Triparts: \n"+"+Damage taken: "+((damageMod-1)*100).ToString("F0")+"%"+"\n"+"+EValues: "+((stFuS.Impro_evl-1)*100).ToString("F0")+"%"+"\n"+"+Slow: "+((stFuS.Impro_ens-1)*100).ToString("F0")+"%"+"\n"+"Character: \n"+"speed: "+(moveSpeed*Freeze).ToString("F2")+"\n"+"slow: "+Freeze.ToString("F2")+"\n"+"poison: "+PoisoneDMG.ToString("F2")+"\n";
		}
	}
	[RPC]
	public void Destr () {
		// Stops SlowUpdate and SlowUpdate2, so this instance ticks no more.
		StopAllCoroutines();
		if (gameObject!=null) {
			GameObject Cr = null;
			if(Network.peerType==NetworkPeerType.Server){
				// Detached so that the bubble is not removed with the mob by Network.Destroy.
				if(myTransform.FindChild("GemSBubble(Clone)")!=null) {
					var bubble = myTransform.FindChild("GemSBubble(Clone)");
					bubble.parent=null;
				}
				// A positive Value pays energy and score; zero or negative Value, as set by the
				// demolition countdown, takes the other branch.
				if (Value > 0) {
					stFuS.networkView.RPC("ToClOile", RPCMode.All, Value);
					stFuS.networkView.RPC("ToClScores", RPCMode.All, 0, 1);
					if(TypeModel==10) stFuS.Dragoac = stFuS.Dragoac+1;
				} else {
					// Integer Value divided by a float, then rounded up: -50 with ExtraArmor 2 and
					// Impro_amo 1 gives -25.
					stFuS.networkView.RPC("SetUpd", RPCMode.All, Mathf.CeilToInt(Value/(stFuS.ExtraArmor*stFuS.Impro_amo)));
					networkView.RPC("ToClR", RPCMode.All, true);
				}
				// Buffered, so peers that join later also receive the count.
				stFuS.networkView.RPC("ToCOUNTX", RPCMode.AllBuffered, 1);
				// Blast strength is Value*3.75 here and Value*0.64 for TypeModel 10 below.
				if(Type>9) stFuS.networkView.RPC("CExplode", RPCMode.All, Value*3.75f, myTransform.position, PoisoneDMG, 17f, 0, 0f); //взрыв-1
				if(TypeModel==10) stFuS.networkView.RPC("CExplode", RPCMode.All, Value*0.64f, myTransform.position, PoisoneDMG, 17f, 50, 0f); //взрыв-2
				// Later Heal calls and the countdown check this flag and skip destruction.
				TRY = true;
			}
			//Shake
			if(Type>7){
				((MainCamera)Camera.main.GetComponent(typeof(MainCamera))).StartCoroutine("Shake", Type);
			}
			//Smert
			if(TypeModel==0) Cr = (GameObject)Instantiate(Resources.Load("Part_gemType0", typeof(GameObject)), myTransform.position, myTransform.rotation);
			else Cr = (GameObject)Instantiate(Resources.Load("Part_gem2", typeof(GameObject)), myTransform.position, myTransform.rotation);
			// Scale Type*0.4: Type 1 shrinks the effect to 40%, Type 5 doubles it.
			Cr.particleSystem.startSize = Cr.particleSystem.startSize*(Type*0.4f);
			Destroy(Cr, 3);
			moveSpeed = 0;
			TextSend();
			// Loads a clip named "spla" followed by Type, e.g. spla3.
			AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("spla"+Type, typeof(AudioClip)), myTransform.position);
			// Leaves a paint splat on the surface below the mob.
			DrawL();
		}
	}
	[RPC]
	public void STARTE (float X1, int X2, int X3, float X4, int X5, int X6, int X8, int X9, float X10) {
		//первоначальное задание значений объекту
		// STARTE must arrive before the movement and tick loops do any work. It sets the target
		// and starts the coroutines, and SlowUpdate2 is started only on the server because only
		// the server applies damage.
		target = GameObject.Find("Targeter"+X8); //назначение цели
		HEALTH = X1;
		ARMOR = X2;
		TypeModel = X9;
		Type = X3;
		Level = X5;
		Value = X6;
		TiD = X8;
		// Starting health is kept as the maximum that HealSent's colour ratio uses.
		HEALTHm = X1;
		moveSpeed = X10;
		MeshFilter modelMesh = null;

		// TypeModel values without a branch here, such as 0, 3 and 10, keep the prefab's mesh.
		if(TypeModel==1){
			modelMesh = (MeshFilter)Resources.Load("Creatures/D_worm", typeof(MeshFilter));
			((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)modelMesh.GetComponent(typeof(MeshFilter))).sharedMesh;
		}
		if(TypeModel==2){
			modelMesh = (MeshFilter)Resources.Load("Creatures/D_snail", typeof(MeshFilter));
			((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)modelMesh.GetComponent(typeof(MeshFilter))).sharedMesh;
		}
		if(TypeModel==4){
			modelMesh = (MeshFilter)Resources.Load("Creatures/D_mushr2", typeof(MeshFilter));
			((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)modelMesh.GetComponent(typeof(MeshFilter))).sharedMesh;
		}
		if(TypeModel==5){
			modelMesh = (MeshFilter)Resources.Load("Creatures/D_rooster", typeof(MeshFilter));
			((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)modelMesh.GetComponent(typeof(MeshFilter))).sharedMesh;
		}
		if(TypeModel==6){
			modelMesh = (MeshFilter)Resources.Load("Creatures/D_dog", typeof(MeshFilter));
			((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)modelMesh.GetComponent(typeof(MeshFilter))).sharedMesh;
			renderer.material.mainTexture = (Texture)Resources.Load("D_dog", typeof(Texture));
		}
		if(TypeModel==7){
			modelMesh = (MeshFilter)Resources.Load("V_zomb", typeof(MeshFilter));
			((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)modelMesh.GetComponent(typeof(MeshFilter))).sharedMesh;
			renderer.material.mainTexture = (Texture)Resources.Load("V_zomb", typeof(Texture));
		}
		// Runs after the type swaps, so this mesh replaces any of them.
		if(stFuS.OPT_MOBL){
			modelMesh = (MeshFilter)Resources.Load("V_mobL", typeof(MeshFilter));
			((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)modelMesh.GetComponent(typeof(MeshFilter))).sharedMesh;
		}
		TypeStr = stFuS.GetTypename(TypeModel, Type);
		StartCoroutine("SlowUpdate");
		if(Network.peerType==NetworkPeerType.Server){
			StartCoroutine("SlowUpdate2");
		}
	}
	[RPC]
	public void SetValue (int X1) {
		// A Value of 1 or less, including the negative demolition value, is never replaced.
		if (Value>1) {
			Value = X1;
			Destroy(Instantiate(Resources.Load("Part_gemFF", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0)), 1);
		}
	}
}
