/*
 * Holds a loot object's id, position, rotation, scale and count, either zeroed or parsed from a
 * braced, comma-separated string.
 */
using UnityEngine; 

[System.Serializable]
public class LootGO {
	public object id;
	public object x;    
	public object y;
	public object z;
	public object rotatyonX;    
	public object rotatyonY;
	public object rotatyonZ;
	public object scaleX;
	public object scaleY;
	public object scaleZ;
	public object count; 
	public LootGO () {
		id=0;	x=0;	y=0;	z=0;	rotatyonX=0;	rotatyonY=0;	rotatyonZ=0;	scaleX=0;	scaleY=0;	scaleZ=0;	count=0; 
	}
	public LootGO (string s){
		s = s.Replace("{",string.Empty);
		s = s.Replace("}",",");
		// For example "{1,...,11}" becomes "1,...,11," and splits into eleven strings plus an
		// ignored trailing empty one, so fewer than eleven fields throws.
		string[] a = s.Split (","[0]); 
		id=a[0];	x=a[1];	y=a[2];	z=a[3];	rotatyonX=a[4];	rotatyonY=a[5];	rotatyonZ=a[6];	scaleX=a[7];	scaleY=a[8];	scaleZ=a[9];	count=a[10] ; 		
	}
}
