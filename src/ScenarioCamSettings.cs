/*
 * ScriptableObject asset holding camera settings entries, each tagged with a kick type and giving
 * look-at, height, rotation and zoom values.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ScenarioCamSettings : ScriptableObject
{
    public CamSettings[] _CamSettings;

    [System.Serializable]
    public class CamSettings
    {
        public KickType _KickType;
        public Vector3 _CamLookAtFromPlayerPos;
        public float _CamOffsetY;
        public Vector2 _RotateRange = new Vector2(0f, 355f);
        public Vector2 _AllowedCamZoomRange;
    }
}
