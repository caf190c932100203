/*
 * Holds the round-objective UI set in the inspector: three objectives with fillers and completion
 * marks, round complete and failed labels, and two quest-type labels. For SHOOT or TIMER,
 * SetTypeWidget shows the matching label and hides the other; any other type changes nothing.
 * Deactivate hides the whole panel.
 */
using System;
using UnityEngine;

[Serializable]
public class RoundObjectives
{
    #region Serializable Fields

    public GameObject _ParentContainer;
    public Anim3D _Container;

    public UIGrid _Grid;

    public CGWidget _Objective1;
    public CGWidget _Objective2;
    public CGWidget _Objective3;

    public UISprite _Objective1_Filler;
    public UISprite _Objective2_Filler;
    public UISprite _Objective3_Filler;

    public CGWidget _Objective1_Completed;
    public CGWidget _Objective2_Completed;
    public CGWidget _Objective3_Completed;

    public CGWidget _RoundComplete;
    public CGWidget _RoundFailed;

    public CGWidget _ShootType;
    public CGWidget _TimerType;

    #endregion

    #region Methods

    public void SetTypeWidget(Quest_Type inType, string inText)
    {
        if (inType == Quest_Type.SHOOT)
        {
            // The null checks let either type label be left unassigned.
            if(_ShootType != null)
            {
                _ShootType.gameObject.SetActive(true);
                // An inText of "5" becomes "5 " followed by the localized text for the kicks key;
                // the timer label takes inText as is.
                _ShootType.SetText(inText + " " + Localization.Get("kicks"), true);
            }
            if (_TimerType != null)
                _TimerType.gameObject.SetActive(false);

        }
        else if (inType == Quest_Type.TIMER)
        {
            if (_ShootType != null)
                _ShootType.gameObject.SetActive(false);

            if (_TimerType != null)
            {
                _TimerType.gameObject.SetActive(true);
                _TimerType.SetText(inText, true);
            }
        }
    }

    public void Deactivate()
    {
        if (_ParentContainer != null)
            _ParentContainer.SetActive(false);

    }

    #endregion

}
