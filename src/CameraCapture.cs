/*
 * Holds a video capture's frame location, size and rate, plus a photo-ready callback.
 */
using UnityEngine;

public struct CaptureInfo{
    public string frameDataLocation;
    public Vector2 videoSize;
    public int framerate;
}

public delegate void AvPhotoCallback(Texture tex, object inUserData);
