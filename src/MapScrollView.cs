/*
 * A map scroll view that holds a locked-cloud widget; its MoveRelative only forwards to the base.
 */
using System;
using UnityEngine;
using SelneRa;

public class MapScrollView : UIScrollView
{
    #region Serializable Fields

    public UIWidget _LockedCloud;

    #endregion

    #region Methods

    public override void MoveRelative(Vector3 relative)
    {
        base.MoveRelative(relative);
    }

    #endregion

}
