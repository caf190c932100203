// Stand-in for NGUI's UIRoot: the top of the interface; scales it so that activeHeight units fill the screen height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    public int activeHeight
    {
        get { return manualHeight; }
    }

    void Update()
    {
        float size = 2f / activeHeight;
        transform.localScale = new Vector3(size, size, size);
    }
}
