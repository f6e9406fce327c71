/*
 * Applies a gem hit to enemies. A splash gem (GradE_spla > 0) scales up and damages any En or Ex
 * tagged object it collides with. A non-splash gem resolves at once against the preassigned
 * closest object, if it is still in range. On the server, damage is the gem damage divided by the
 * ceiling of the square root of the target's armor, and it is passed to Heal together with status
 * effects sent as RPCs. The object destroys itself after 0.18 seconds.
 */
using UnityEngine;

[System.Serializable]
public class GemSplash : MonoBehaviour
{
	public float GEMdmg;
	public float GradE_spla ;
	public float GradE_poiso ;
	public float GradE_freeze ;
	public float GradE_freq ;
	public Vector3 GEMc;
	public Transform EneVG;
	private Transform myTransform ;
	public V_mob EneV ;
	public float DMG;
	public int GradE_armdecr;
	private GameObject EneVGs ;
	private V_mob EneVs ;
	private Creature EneCs ;
	private server stFuS ;
	public bool GEMPink;
	public bool Barexpl;
	public int GradE_gather ;
	public float GradE_fire ;
	public float GradE_cream ;
	public GemSplash() {
	}
	public GameObject closest ;
	public float disRange ;
	public virtual void Start()
	{
		disRange = 0.36f;
		myTransform = transform;
		// Start needs a scene object named netWorld that carries a server component, used for the
		// gather RPCs and the barrel counter.
		stFuS = (server) GameObject.Find("netWorld").GetComponent(typeof(server));
		
		// Splash gems wait for OnCollisionEnter; a zero splash resolves immediately against
		// closest.
		if (GradE_spla > 0) {
			myTransform.localScale = new Vector3 (GradE_spla, GradE_spla, 0.5f);
			particleSystem.startSize = GradE_spla;
		}else hitDmg();
	
		renderer.material.SetColor ("_TintColor", new Vector4(GEMc.x,GEMc.y,GEMc.z,1)) ;
		// With a 0.18 s lifetime, splash hits must collide within that window.
		Destroy (gameObject, 0.18f);
		Destroy ((GameObject) Instantiate((GameObject) Resources.Load("Part_gemRay3", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0)), 1);
		
	}
	
	public virtual void hitDmg()
	{
		Dmg (FindClosestEnemy ());
	}
	
	public virtual GameObject FindClosestEnemy()
	{
		if (closest) {
		// The range grows with target size; bounds (1,1,2) add 0.75×sqrt(4) = 1.5 to the base
		// 0.36.
		disRange = disRange + Mathf.Sqrt(closest.renderer.bounds.size.x + closest.renderer.bounds.size.y+closest.renderer.bounds.size.z)*0.75f;
		// A target that lost the En tag or lies beyond the widened range is dropped, so Dmg
		// receives null and does nothing.
		if (closest.tag != "En" || (myTransform.position-closest.transform.position).magnitude > disRange){
			 closest = null;
			}
		}
		return closest;
	}
	public virtual void OnCollisionEnter(Collision collision)
	{
		// Non-splash gems already resolved their hit in Start, so their collisions are ignored.
		if (GradE_spla == 0) return;
		if (collision.gameObject.tag == "En" || collision.gameObject.tag == "Ex"){
			Dmg (collision.gameObject);
		}
	}
	
	public virtual void Dmg(GameObject EneVGs )
	{
		if (EneVGs) {
		// The Boo membership test matches object names containing V_mob.
		if (Boo.Lang.Runtime.RuntimeServices.op_Member("V_mob",EneVGs.name)) {
			EneVs = (V_mob) EneVGs.GetComponent (typeof(V_mob));			
			if (Network.peerType == NetworkPeerType.Server) {
				// Example: GEMdmg 30 against ARMOR 5 gives ceil(sqrt 5) = 3, so DMG = 10.
				DMG = GEMdmg / Mathf.CeilToInt (Mathf.Sqrt ((float)EneVs.ARMOR));

				// The spark effect spawns only when damage is below armor.
				if (DMG < EneVs.ARMOR)
				Destroy ((GameObject) Instantiate (Resources.Load("Part_gemSpark", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0)) as GameObject, 2);

				// Status effects and damage apply only when TRY is false.
				if (EneVs.TRY == false) {
					if (GradE_poiso > 0.1f) {
						EneVs.networkView.RPC ("SetPoison", RPCMode.All, GradE_poiso);
					}

					if (GradE_freeze != 0) {
						EneVs.networkView.RPC ("SetFreeze", RPCMode.All, GradE_freeze);
					}

					if (GradE_fire != 0) {
						// Fire also sends a negative freeze of 0.15 × GradE_fire, e.g. −0.6 for 4,
						// before SetFire.
						EneVs.networkView.RPC ("SetFreeze", RPCMode.All, GradE_fire*0.15f*-1);
						EneVs.networkView.RPC ("SetFire", RPCMode.All, GradE_fire);
					}
					if (GradE_cream != 0) {
						EneVs.networkView.RPC ("SetBubble", RPCMode.All , GradE_cream);						
					}

	            	
	            	if (GradE_gather != 0) {
						stFuS.networkView.RPC ("ToClOile", RPCMode.All , GradE_gather);
	            	}

					EneVs.Heal(DMG + GradE_freq, GradE_armdecr);
					
					// HEALTH is read after Heal, so this compares remaining health with DMG.
					if (Barexpl == true && EneVs.HEALTH < DMG) stFuS.Barexplac++;
				}
			}
			// Unlike damage, the pull runs on every peer: step = (0.18 + 0.0128×DMG)/(1 +
			// 2×TypeModel), e.g. DMG 10 and TypeModel 1 give about 0.103.
			if (GEMPink) {
				EneVGs.transform.position = Vector3.MoveTowards (EneVGs.transform.position, myTransform.position, (0.18f+DMG*0.0128f)/(1+EneVs.TypeModel*2));
            }
		} else if (Boo.Lang.Runtime.RuntimeServices.op_Member("D_",EneVGs.name))
			if (Network.peerType == NetworkPeerType.Server) {
				EneCs = (Creature) EneVGs.GetComponent (typeof(Creature));
				DMG = GEMdmg / Mathf.CeilToInt (Mathf.Sqrt ((float)EneCs.ARMOR));
			
				if (DMG < EneCs.ARMOR)
				Destroy ((GameObject) Instantiate (Resources.Load("Part_gemSpark", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0)) as GameObject, 2);

				if (GradE_fire > 0){
	               EneCs.networkView.RPC ("SetFire", RPCMode.All, GradE_fire);
				}
				if (GradE_gather > 0){
				// Gather is scaled to 36% and floored, so 5 becomes 1.
				stFuS.networkView.RPC ("ToClOile", RPCMode.All, Mathf.FloorToInt(GradE_gather*0.36f));
				}
				EneCs.Heal (DMG + GradE_freq, GradE_armdecr);
			} 
	  }
	}
}
