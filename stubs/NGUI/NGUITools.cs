// Stand-in for NGUI's NGUITools: adding children from prefabs, destroying (an object or a parent's children), and widget colliders.
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab, parent.transform);
        go.layer = parent.layer;
        return go;
    }

    public static void Destroy(Object obj)
    {
        if (obj is GameObject go)
        {
            go.transform.SetParent(null);
        }
        Object.Destroy(obj);
    }

    /// <summary>Adds a box collider the size of the object's widget, so that touches find it.</summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        UpdateWidgetCollider(go);
        return box;
    }

    public static void UpdateWidgetCollider(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        UIWidget widget = go.GetComponent<UIWidget>();
        if (box != null && widget != null)
        {
            box.size = new Vector3(widget.width, widget.height, 0f);
        }
    }

    /// <summary>Destroys every child of the transform; they leave it at once.</summary>
    public static void DestroyChildren(Transform t)
    {
        foreach (Transform child in t)
        {
            Destroy(child.gameObject);
        }
    }
}
