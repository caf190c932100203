/*
 * Serializable holder for one star's GameObject, editable in the Unity inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class MapStar
{
    #region Serializable Fields

    public GameObject _Object;

    #endregion
}
