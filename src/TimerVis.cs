/*
 * Shrinks this object's x scale from max toward min while its Timer counts up to a target, with
 * both widgets hidden until StartTimer shows them and starts the timer. Update lerps the width
 * each frame while counting, and Reset stops and zeroes the timer and restores full width.
 */
using UnityEngine;

[RequireComponent(typeof(SelneRa.Timer))]
public class TimerVis : MonoBehaviour {

    public UIWidget back;
    public UIWidget front;

    public SelneRa.Timer timer;

    public float min;
    public float max;

    void Awake() {
        scale = max;
        Hide();
    }
	// Use this for initialization
	void Start () {
	}

    public void StartTimer(float time) {
        Show();
        timer.StartTimer(time);
    }

	// Update is called once per frame
	void Update () {
        if (!timer.count)
            return;
        Vector3 ts = transform.localScale;
        // With max 1, min 0 and normalizedTime 0.25, x becomes 0.75.
        transform.localScale = new Vector3(Mathf.Lerp(max, min, timer.normalizedTime), ts.y, ts.z);
	}

    public void Reset() {
        timer.StopTimer();
        timer.ResetTimer();
        scale = max;
    }

    public void Hide() {
        back.enabled = front.enabled = false;
    }

    public void Show() {
        back.enabled = front.enabled = true;
    }

    public float scale {
        get {
            return transform.localScale.x;
        }
        set {
            Vector3 ts = transform.localScale;
            transform.localScale = new Vector3(value, ts.y, ts.z);
        }
    }
}
