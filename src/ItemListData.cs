/*
 * Holds one item entry: serialized id, quantity and type, plus unserialized display flags.
 */
using System;

[Serializable]
public class ItemListData
{
	public string idString;
	public int quantity;
	public ItemListType itemType;

	[NonSerialized]
	public string extraName;

	[NonSerialized]
	public bool isLocked;

	[NonSerialized]
	public bool isNew;
}
