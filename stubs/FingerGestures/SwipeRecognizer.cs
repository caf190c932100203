// Stand-in for FingerGestures' SwipeRecognizer: watches the pointer and, when a press is released at least MinDistance
// pixels from where it began, sends OnSwipe(SwipeGesture) to its object.
using UnityEngine;

public class SwipeRecognizer : MonoBehaviour
{
    public float MinDistance = 50f;

    private Vector2 mStart;
    private bool mPressed;

    void Update()
    {
        Vector2 position = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            mStart = position;
            mPressed = true;
        }
        else if (mPressed && Input.GetMouseButtonUp(0))
        {
            mPressed = false;
            if ((position - mStart).magnitude >= MinDistance)
            {
                SendMessage("OnSwipe", new SwipeGesture(position - mStart), SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
