/*
 * Moves a gem projectile toward an enemy tag "En" and turns it into a GemSplash effect when it
 * arrives, touches an enemy or runs out of time. Start picks a target through FindClosestEnemy
 * when none is given and starts the SlowUpdate tick. Update then steers toward the target every
 * frame, and SlowUpdate checks the lifetime and arrival ten times a second. OnDestr and ParticleS
 * copy the grade values into the splash. A lightning grade of 6.4 or more spawns a further white
 * particle through GEMSc.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 109

#pragma warning disable 219

#pragma warning disable 168

#pragma warning disable 162

#pragma warning disable 219

#pragma warning disable 168

#pragma warning disable 162

[System.Serializable]
public class GEMPARTICLE : MonoBehaviour
{
	public GameObject target;
	public int GEMdmg;
	public int GradE_armdecr;
	public float GradE_spla;
	public float GradE_freeze;
	public float GradE_poiso;
	public float GradE_enerinc;
	public float GradE_range;
	public float GradE_lighting;
	public int GradE_gather;
	public float GradE_fire;
	public float GradE_cream;
	public string PrioR;
	public Vector3 GEMc;
	public float GradE_freq;
	public V_mob EneV;
	public GameObject GEMS;
	public GEMPARTICLE GeMC;
	public server stFuS;
	public AudioClip GemS2;
	public AudioClip GemS3;
	float dist;
	float closestDist;
	float closestDist2;
	Transform myTransform;
	bool Fly;
	public GameObject helpObject;
	public bool PinkExplode;
	public float isTimer;
	public Transform traiL;
	public GameObject closest;
	public float distance;
	public Vector3 diff;
	public float curDistance;
	public GEMPARTICLE() {
	}
	public virtual void Awake()
	{
		this.myTransform = this.transform;
		this.stFuS = ((server)(GameObject.Find("netWorld").GetComponent(typeof(server))));
		this.traiL = this.myTransform.FindChild("GTrail");
	}
	
	public virtual void Start()
	{
		// The search radius is the grade range plus 0.75, and 0.2 is the distance at which
		// SlowUpdate treats the target as reached.
		this.closestDist = this.GradE_range + 0.75f;
		this.closestDist2 = 0.2f;
		// The lifetime is in seconds and is counted down by 0.1 per unpaused SlowUpdate tick.
		this.isTimer = 3f;
		if (!this.target)
		{
			this.Scan();
		}
		this.StartCoroutine("SlowUpdate");
		this.traiL.renderer.material.SetColor("_TintColor", new Vector4(this.GEMc.x, this.GEMc.y, this.GEMc.z, 0.4f));
	}
	
	public virtual IEnumerator SlowUpdate()
	{
		yield return new WaitForSeconds(0.1f);
		{
			// Each tick starts the next one before any early exit, so the loop keeps polling while
			// the game is paused and stops only when the object is destroyed.
			this.StartCoroutine("SlowUpdate");
			if (this.stFuS.gPause == true)
			{
				yield break;
			}
			this.isTimer -= 0.1f;
			// From 3 seconds, the timer drops below 0.1 after about 29 ticks. A gem with enerinc
			// above 0.1 then bursts as a pink splash, and any other gem bursts as a normal splash.
			if (!(this.isTimer >= 0.1f))
			{
				if (!(this.GradE_enerinc <= 0.1f))
				{
					this.ParticleS(true);
					Object.Destroy(this.gameObject);
				}
				else
				{
					this.ParticleS(false);
					Object.Destroy(this.gameObject);
				}
			}
			if (!(this.Fly))
			{
				if (!this.target)
				{
					// A lost target ends the gem here, whatever the time left.
					this.OnDestr();
					yield break;
				}
				this.dist = (this.myTransform.position - this.target.transform.position).magnitude;
				if (!(this.dist >= this.closestDist2))
				{
					this.OnDestr();
				}
			}
			yield break;
		}
	}
	
	public virtual void Scan()
	{
		this.target = this.FindClosestEnemy();
	}
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		// Once Fly is set, collisions are ignored, so a gem that is resting after OnDestr cannot
		// trigger a second time.
		if (!this.Fly && (collision.gameObject.tag == "En" || collision.gameObject.tag == "Ex"))
		{
			this.OnDestr();
		}
	}
	
	public virtual void Update()
	{
		if (this.stFuS.gPause == true)
		{
			return;
		}
		if (!(this.Fly))
		{
			if (this.target)
			{
				// Speed grows with the square of the range. For example, a range of 2 gives 0.6 ×
				// 4 = 2.4 units per second.
				this.myTransform.position = Vector3.MoveTowards(this.myTransform.position, this.target.transform.position, 0.6f * (this.GradE_range * this.GradE_range) * Time.deltaTime);
			}
			else
			{
				this.Scan();
			}
		}
	}
	
	public virtual void OnDestr()
	{
		if (this.traiL) (((GTrail)(this.traiL.GetComponent(typeof(GTrail))))).TDestr(this.GEMc);
		this.ParticleS(false);
		// A gem with no enerinc is removed at once. Otherwise it stays as a flying gem until its
		// timer runs out and SlowUpdate bursts it again.
		if (this.GradE_enerinc == 0)
		{
			Object.Destroy(this.gameObject);
		}
		else
		{
			this.Fly = true;
			RaycastHit hit;
			hit = default(RaycastHit);
			// The ray is cast along −z from the gem. If it hits a wall or buildable surface, the
			// gem is moved just in front of that point.
			if (Physics.Raycast(this.myTransform.position, new Vector3(0, 0, -1) * 10, out hit))
			{
				if (hit.collider.gameObject.tag == "wall" || hit.collider.gameObject.tag == "Buildable")
				{
					this.myTransform.position = hit.point + new Vector3(0, 0, 0.05f);
				}
			}
		}
	}
	
	public virtual void ParticleS(bool pinkBurst)
	{
		int armorDecrease = 0;
		if (this.traiL) (((GTrail)(this.traiL.GetComponent(typeof(GTrail))))).TDestr(this.GEMc);
		GameObject splashObject = ((GameObject)(UnityEngine.Object.Instantiate((GameObject)Resources.Load("GemSplash", typeof(GameObject)), this.myTransform.position, Quaternion.Euler(0, 0, 0))));
		GemSplash splash = (GemSplash)(splashObject.GetComponent(typeof(GemSplash)));
		splash.closest = this.target;
		if (!(pinkBurst))
		{
			splash.GradE_spla = this.GradE_spla;
			splash.GradE_freeze = this.GradE_freeze;
			splash.GradE_poiso = this.GradE_poiso;
			splash.GradE_armdecr = this.GradE_armdecr;
			splash.GradE_freq = this.GradE_freq;
			splash.GEMc = this.GEMc;
			splash.GEMdmg = this.GEMdmg;
			splash.GradE_gather = this.GradE_gather;
			splash.GradE_fire = this.GradE_fire;
			splash.GradE_cream = this.GradE_cream;
			// The chain needs both lightning of at least 6.4 and at least one enemy. The line
			// visuals also need FEPS above 18.
			if (!(this.GradE_lighting < 6.4f))
			{
				if (!(this.stFuS.FEPS <= 18f))
				{
					((lightning)splash.GetComponent(typeof(lightning))).enabled = true;
					((LineRenderer)splash.GetComponent(typeof(LineRenderer))).enabled = true;
				}
				GameObject[] enemies = GameObject.FindGameObjectsWithTag("En");
				if (enemies.Length > 0)
				{
					this.closest = enemies[Random.Range(0, enemies.Length)];
					// Each chained particle has damage of 2.36 × lightning and lightning of 0.86 ×
					// lightning. Starting at 10, the chain goes 8.6, then 7.396, then 6.36, and
					// 6.36 is below 6.4, so the chain stops there.
					this.GEMSc(this.GradE_lighting * 2.36f, this.GradE_range, this.GradE_lighting * 0.86f, this.closest.transform.position + Random.insideUnitSphere * 3);
				}
				else
				{
					Object.Destroy(this.gameObject);
				}
			}
		}
		else
		{
			// The pink burst splash radius is 6.8 plus 0.03 per enerinc point. It carries only
			// damage and colour, with no freeze, poison, armor or frequency effects.
			splash.GradE_spla = 6.8f + this.GradE_enerinc * 0.03f;
			splash.GradE_freeze = 0;
			splash.GradE_poiso = 0;
			splash.GradE_armdecr = armorDecrease;
			splash.GradE_freq = 0;
			splash.GEMc = this.GEMc;
			splash.GEMdmg = this.GEMdmg;
			splash.GEMPink = true;
		}
		Object.Instantiate((GameObject)Resources.Load("Part_gem", typeof(GameObject)), this.myTransform.position, this.myTransform.rotation);
		// The sound clip is GemS3 when there is any lightning grade and GemS2 otherwise.
		if (!(this.GradE_lighting <= 0))
		{
			AudioSource.PlayClipAtPoint(this.GemS3, this.myTransform.position);
		}
		else
		{
			AudioSource.PlayClipAtPoint(this.GemS2, this.myTransform.position);
		}
	}
	
	/// <summary>
	/// Only enemies closer than range + 0.75 count. Each accepted enemy shrinks that limit, so the
	/// nearest qualifying one wins. Because closest is a field, the previous target is returned if
	/// nothing qualifies.
	/// </summary>
	public virtual GameObject FindClosestEnemy()
	{
		this.distance = this.GradE_range + 0.75f;
		int count = 0;
		GameObject[] candidates = new GameObject[16];
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("En");
		for (int n = 0; n < enemies.Length; n++)
		{
			this.diff = this.myTransform.position - enemies[n].transform.position;
			this.curDistance = this.diff.magnitude;
			if (this.curDistance >= this.distance)
			{
				continue;
			}
			// Under "Buildings", names containing "D_" are preferred. If GetB leaves closest null,
			// the priority falls back to "Near" for later scans.
			if (this.PrioR == "Buildings")
			{
				if (Boo.Lang.Runtime.RuntimeServices.op_Member("D_", enemies[n].name))
				{
					this.closest = enemies[n];
					this.distance = this.curDistance;
				}
				else if (!this.GetB())
				{
					this.PrioR = "Near";
				}
			}
			else if (this.PrioR == "Least")
			{
				// Under "Least", up to 16 in-range candidates are collected. Since distance does
				// not shrink in this mode, any of them can be chosen afterwards.
				if (count >= 16 || !enemies[n])
				{
					break;
				}
				candidates[count] = enemies[n];
				count++;
			}
			else if (!(this.GEMdmg >= 0))
			{
				// A negative damage grade accepts only names containing "V_mob".
				if (Boo.Lang.Runtime.RuntimeServices.op_Member("V_mob", enemies[n].name))
				{
					this.closest = enemies[n];
					this.distance = this.curDistance;
				}
			}
			else
			{
				this.closest = enemies[n];
				this.distance = this.curDistance;
			}
		}
		if (this.PrioR == "Least")
		{
			// The candidate chosen is the one with the lowest V_mob HEALTH. If no candidate has a
			// V_mob name, the priority switches to "Near".
			float lowestHealth = 999999f;
			GameObject weakest = null;
			foreach (GameObject candidate in candidates)
			{
				if (candidate && Boo.Lang.Runtime.RuntimeServices.op_Member("V_mob", candidate.name) && ((V_mob)(candidate.GetComponent(typeof(V_mob)))).HEALTH < lowestHealth)
				{
					weakest = candidate;
					lowestHealth = ((V_mob)(candidate.GetComponent(typeof(V_mob)))).HEALTH;
				}
			}
			if (weakest)
			{
				this.diff = this.myTransform.position - weakest.transform.position;
				this.curDistance = this.diff.magnitude;
				if (!(this.curDistance >= this.distance))
				{
					this.closest = weakest;
					this.distance = this.curDistance;
				}
			}
			else
			{
				this.PrioR = "Near";
			}
		}
		return this.closest;
	}
	
	/// <summary>
	/// Searches every enemy, with no range filter beyond the current distance, for names containing
	/// "D_". It updates closest and distance the same way the main search does.
	/// </summary>
	public virtual GameObject GetB()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("En");
		for (int e = 0; e < enemies.Length; e++)
		{
			float enemyDistance = (this.myTransform.position - enemies[e].transform.position).magnitude;
			if (enemyDistance < this.distance && Boo.Lang.Runtime.RuntimeServices.op_Member("D_", enemies[e].name))
			{
				this.closest = enemies[e];
				this.distance = enemyDistance;
			}
		}
		return this.closest;
	}
	
	public virtual void GEMSc(float damage, float range, float lighting, Vector3 position)
	{
		this.GEMS = ((GameObject)(UnityEngine.Object.Instantiate((GameObject)Resources.Load("GemS", typeof(GameObject)), position, this.transform.rotation)));
		// The rigidbody is removed so the spawned particle moves only through Update's
		// MoveTowards.
		UnityEngine.Object.Destroy(this.GEMS.rigidbody);
		this.GeMC = (GEMPARTICLE)this.GEMS.GetComponent(typeof(GEMPARTICLE));
		// The damage is truncated to an int, so a value of 23.6 becomes 23.
		this.GeMC.GEMdmg = (int)damage;
		this.GeMC.renderer.material.SetColor("_TintColor", new Vector4(1f, 1f, 1f, 0.8f));
		this.GeMC.GradE_range = range;
		this.GeMC.GradE_lighting = lighting;
		this.GeMC.GEMc = new Vector3(0.25f, 0.15f, 0.35f);
	}
	
	public virtual void Main()
	{
	}
}
