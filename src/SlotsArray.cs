using System.Collections;
using System.Globalization;
using Boo.Lang.Runtime;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Keeps the enhancer slots (server.partSlotsArray: 21 slots of 9 numbers) in PlayerPrefs as one line of
/// numbers.
/// </summary>
public class SlotsArray
{
	const string Key = "partSlotsArray";

	/// <summary>Saves only when nothing is stored yet (the first launch).</summary>
	public static void SaveFirst(Array slots)
	{
		if (!PlayerPrefs.HasKey(Key)) Save(slots);
	}

	public static void Save(Array slots)
	{
		var numbers = new System.Collections.Generic.List<string>();
		foreach (object slot in slots)
			foreach (object value in (IEnumerable)slot)
				numbers.Add(RuntimeServices.UnboxSingle(value).ToString("R", CultureInfo.InvariantCulture));
		PlayerPrefs.SetString(Key, string.Join(",", numbers.ToArray()));
		PlayerPrefs.Save();
	}

	/// <summary>Gives back the stored slots, each an Array of 9 numbers.</summary>
	public static Array Load()
	{
		string[] numbers = PlayerPrefs.GetString(Key, "").Split(',');
		Array slots = new Array();
		for (int s = 0; s + 9 <= numbers.Length; s += 9)
		{
			Array slot = new Array();
			for (int i = 0; i < 9; i++) slot.Add(float.Parse(numbers[s + i], CultureInfo.InvariantCulture));
			slots.Add(slot);
		}
		return slots;
	}
}
