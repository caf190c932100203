using UnityEngine;
/// <summary>
/// Singleton clock built on realtimeSinceStartup, so its values keep advancing even when
/// Time.timeScale is zero.
/// </summary>
public class TimeController : MonoBehaviour{
    static float _prevTime = 0;
    static float _prevFixedTime;

    public static TimeController Instance { get; private set; }
    /// <summary>
    ///     Used this to get time in Update()
    /// </summary>
    public static float time { get; private set; }
    /// <summary>
    ///     Used this to get deltaTime in Update()
    /// </summary>
    public static float deltaTime { get; private set; }
    /// <summary>
    ///     Used this to get fixedTime in FixedUpdate()
    /// </summary>
    public static float fixedTime { get; private set; }
    /// <summary>
    ///     Used this to get fixedDeltaTime in FixedUpdate()
    /// </summary>
    public static float fixedDeltaTime { get; private set; }

    /// <summary>
    /// Hides MonoBehaviour.enabled; both the getter and the setter force the component back on.
    /// </summary>
    public new bool enabled {
        get {
            return base.enabled = true;
        }
        set {
            if (value == false) SelneRa.CGDebug.LogWarning("You cannot set this to false.", SelneRa.CGDebug.Mask.None, SelneRa.CGDebug.Priority.Mid);
            base.enabled = true; //Always enabled
        }
    }

    void Awake() {
        // A second instance throws instead of replacing the first, so only one may exist at a
        // time.
        if (Instance) throw new System.Exception("singleton error");
        Instance = this;
        // Seeds the previous stamps one frame back, clamped at zero, so the first delta is not
        // negative.
        _prevTime = Mathf.Clamp(Time.realtimeSinceStartup - Time.unscaledDeltaTime, 0, float.MaxValue);
        _prevFixedTime = Mathf.Clamp(Time.realtimeSinceStartup - Time.fixedDeltaTime, 0, float.MaxValue);

        time = Time.time;
        deltaTime = Time.deltaTime;
        fixedTime = Time.fixedTime;
        fixedDeltaTime = Time.fixedDeltaTime;
    }

    void FixedUpdate() {
        fixedTime = Time.realtimeSinceStartup;
        fixedDeltaTime = fixedTime - _prevFixedTime;
        _prevFixedTime = fixedTime;
    }

    void Update() {
        time = Time.realtimeSinceStartup;
        deltaTime = time - _prevTime;
        _prevTime = time;
    }
}
