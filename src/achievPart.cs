/*
 * Shows the description of one achievement tile when it is clicked. achievRoot creates forty tiles
 * named achievPart0 to achievPart39 under itself, and OnMouseDown compares this object's name
 * against each of those names to pick the text written into the TextMesh of the scene object named
 * AchText. Every check runs, but names are unique per tile, so only one matches; a tile with any
 * other name leaves the text unchanged. Tile index g describes the achievement for level g+1,
 * except index 39, which is for unlocking all the others.
 */
using UnityEngine;


[System.Serializable]
public class achievPart : MonoBehaviour {
	public achievPart(){
	}
	/// <summary>
	/// Unity calls this when the mouse button is pressed over the tile's collider. AchText is
	/// looked up again in the matching branch rather than cached, so it must exist in the scene
	/// whenever a tile is clicked; if Find returns null, the GetComponent call throws.
	/// </summary>
	public void OnMouseDown(){
		// The bracketed amount is reward text only, and nothing here grants it. Most rewards step
		// up with the level band, for example +15 for levels 2 to 8 and +20 for levels 10 to 17,
		// and accumulator goals pay more than their neighbours.
		if(gameObject.name=="achievPart0"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Complete level 1, but buy only one tower [+10 poly]";}
		// Early-wave goals recur at levels 2, 11, 20 and 35, with thresholds of 20, 25, 30 and 20
		// waves.
		if(gameObject.name=="achievPart1"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Call over 20 waves early on level 2 [+15 poly]";}
		if(gameObject.name=="achievPart2"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Combine > x3 on level 3 [+15 poly]";}		
		if(gameObject.name=="achievPart3"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Destroy Cabin of Kondr on level 4 [+15 poly]";}
		if(gameObject.name=="achievPart4"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Destroy Garden of grebes on level 5 [+15 poly]";}		
		// The no-combining goal repeats on levels 6, 12 and 22, each with its own tile and reward.
		if(gameObject.name=="achievPart5"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Dont combine on level 6 [+15 poly]";}
		// Barrel-explosion goals appear on levels 7, 17, 26, 32 and 33 with differing creep
		// counts.
		if(gameObject.name=="achievPart6"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Explode over 100 creeps with barrels on level 7 [+15 poly]";}
		if(gameObject.name=="achievPart7"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Destroy Atan house on level 8 [+15 poly]";}
		// Accumulator goals sit every nine levels: 9, 18, 27 and 36.
		if(gameObject.name=="achievPart8"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Charge accumulator on level 9 [+25 poly]";}
		if(gameObject.name=="achievPart9"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Dont pass any monster to base on level 10 [+20 poly]";}
		// The parentheses around this string, as on indices 19 and 34, do not change the assigned
		// text.
		if(gameObject.name=="achievPart10"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text=("Call over 25 waves early on level 11 [+20 poly]");}
		if(gameObject.name=="achievPart11"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Dont combine on level 12 [+20 poly]";}	
		if(gameObject.name=="achievPart12"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Destroy Doggy on level 13 [+20 poly]";}
		if(gameObject.name=="achievPart13"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Gather over 5000 energy by generator on level 14 [+20 poly]";}
		if(gameObject.name=="achievPart14"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Kill 18 dragonfly on level 15 [+20 poly]";}
		if(gameObject.name=="achievPart15"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Destroy Gold Worm on level 16 [+20 poly]";}
		if(gameObject.name=="achievPart16"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Explode over 50 creeps with barrels on level 17 [+20 poly]";}
		if(gameObject.name=="achievPart17"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Charge accumulator on level 18 [+30 poly]";}
		if(gameObject.name=="achievPart18"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Destroy energovampire on level 19 [+25 poly]";}
		if(gameObject.name=="achievPart19"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text=("Call over 30 waves early on level 20 [+25 poly]");}
		if(gameObject.name=="achievPart20"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Desecrate Tomb of Angry Woman on level 21 [+25 poly]";}
		if(gameObject.name=="achievPart21"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Dont combine on level 22 [+25 poly]";}	
		if(gameObject.name=="achievPart22"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Destroy energovampires on level 23 [+25 poly]";}
		if(gameObject.name=="achievPart23"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Gather over 10000 energy by generator on level 24 [+25 poly]";}
		if(gameObject.name=="achievPart24"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Destroy Braindisolver on level 25 [+25 poly]";}
		if(gameObject.name=="achievPart25"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Explode over 100 creeps with barrels on level 26 [+25 poly]";}
		if(gameObject.name=="achievPart26"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Charge accumulator on level 27 [+35 poly]";}
		if(gameObject.name=="achievPart27"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Gather over 10000 energy by generator on level 28 [+30 poly]";}
		if(gameObject.name=="achievPart28"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Destroy Traitor tower on level 29 [+30 poly]";}
		if(gameObject.name=="achievPart29"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Dont pass any monster to base on level 30 [+30 poly]";}
		// From index 30 on, the early-era goals use era counts of 10, 14, 18 and 20 on levels 31,
		// 34, 37 and 39.
		if(gameObject.name=="achievPart30"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Complete early 10 era on level 31 [+30 poly]";}		
		if(gameObject.name=="achievPart31"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Explode over 100 creeps with barrels on level 32 [+30 poly]";}
		if(gameObject.name=="achievPart32"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Explode over 150 creeps with barrels on level 33 [+30 poly]";}
		if(gameObject.name=="achievPart33"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Complete early 14 era on level 34 [+30 poly]";}
		if(gameObject.name=="achievPart34"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text=("Call over 20 waves early on level 35 [+30 poly]");}
		if(gameObject.name=="achievPart35"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Charge accumulator on level 36 [+40 poly]";}
		if(gameObject.name=="achievPart36"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Complete early 18 era on level 37 [+35 poly]";}
		if(gameObject.name=="achievPart37"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Destroy Kondr bank on level 38 [+35 poly]";}
		if(gameObject.name=="achievPart38"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Complete early 20 era on level 39 [+35 poly]";}
		// Index 39 is the last tile achievRoot creates, so it is the final possible match.
		if(gameObject.name=="achievPart39"){((TextMesh)GameObject.Find("AchText").GetComponent(typeof(TextMesh))).text="Unlock all achievments [+500 poly]";}
	}
	/// <summary>
	/// Empty; the tile's only behaviour is the click handler above.
	/// </summary>
	public void Main(){
	}
}
