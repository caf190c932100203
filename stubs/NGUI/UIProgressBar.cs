// Stand-in for NGUI's UIProgressBar: a value from 0 to 1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
