/*
 * Serves a random recognizer template and remembers it, so ReServe can repeat it.
 */
using System;
using UnityEngine.Assertions;

public class GestureServer : UnityEngine.MonoBehaviour
{
    public PointCloudRegognizer recognizer;
    PointCloudGestureTemplate _lastServed;
    public PointCloudGestureTemplate Serve()
    {
        // Integer Range excludes its max, so the index runs from 0 to Count-1.
        int tIndex = UnityEngine.Random.Range(0, this.recognizer.Templates.Count);
        return this._lastServed = this.recognizer.Templates[tIndex];
    }
    
    public PointCloudGestureTemplate ReServe()
    {
        if (this._lastServed == null) return this.Serve();
        return this._lastServed;
    }
}
