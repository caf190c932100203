/*
 * Serializable base for wardrobe items that carry a name and an integer ID, with subclasses
 * deciding how an item is applied to a Mannequin.
 */
using UnityEngine;

[System.Serializable]
public abstract class CustomObject {

    [SerializeField]
    private string _name = string.Empty;

    [SerializeField]
    private int _id;

    public string name { get { return _name; } }
    public int ID { get { return _id; } }

    public CustomObject()
    {
        // Each construction draws a fresh GUID; without a given name, the GUID's text form becomes
        // the name, and the ID is taken from its byte array.
        var guid = System.Guid.NewGuid();
        _name = guid.ToString();
        _id = guid.ToByteArray().GetHashCode();
    }

    public CustomObject(string n)
    {
        var guid = System.Guid.NewGuid();
        _name = n;
        _id = guid.ToByteArray().GetHashCode();
    }

    public abstract void Apply(Mannequin mannequin);
}
