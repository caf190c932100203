/*
 * ScriptableObject holding shirt and shorts item lists, with generic helpers that add to or remove
 * from whichever list is passed, and a text dump listing every item's name and ID per list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SerObj : ScriptableObject {
    public List<ShirtObject> shirts;
	public List<ShortsObject> shorts;

    public SerObj()
    {
        shirts = new List<ShirtObject>();
		shorts = new List<ShortsObject>();

    }
	/// <summary>
	/// Returns the item so a caller can add it and keep the reference in one step.
	/// </summary>
	public T Add<T>(List<T> list, T item) where T : CustomObject
	{
		list.Add(item);
		return item;
	}
	public void Remove<T>(List<T> list, T item) where T : CustomObject
	{
		list.Remove(item);
	}
	public void RemoveAt<T>(List<T> list, int index) where T : CustomObject
	{
		// An index outside the list makes List.RemoveAt throw.
		list.RemoveAt(index);
	}

	public override string ToString ()
	{
		string s = string.Empty;
		s += "[Shirts: " + shirts.Count + "] \n";
		for (int i = 0; i < shirts.Count; i++) {
			s += shirts[i].name + " : " + shirts[i].ID + "\n";
		}
		s += "[Shorts: " + shorts.Count + "] \n";
		for (int i = 0; i < shorts.Count; i++) {
			s += shorts[i].name + " : " + shorts[i].ID + "\n";
		}
		return s;
	}
}
