/*
 * UI panel showing a connection state string in a text field.
 */
using UnityEngine;
using UnityEngine.UI;
using SelneRa.Gameplay;

public class UITurnbased : CGUI {
    public Text _ConnectionState;

    public void SetConnectionState(string inState)
    {
        _ConnectionState.text = inState;
    }
}
