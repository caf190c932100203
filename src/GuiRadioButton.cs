/*
 * Makes GuiButtons under a shared root behave as a radio group. Awake derives a group name from
 * the root's name and group number, registers with GuiRadioGroupController, caches every radio
 * under the root with the same number, and listens for its button's toggle. Toggling any member
 * turns it on and every other cached member off.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SelneRa;
        
[RequireComponent(typeof(GuiButton))]
public class GuiRadioButton : MonoBehaviour 
{
    public Transform radioGroupRoot;
    public int radioGroup;
    public bool isDefault;

    private GuiButton _button;
    private GuiRadioButton[] _radiosInGroup;
    private string _groupName;

    public GuiButton button
    {
        get
        {
            return _button;
        }
    }

    public GuiRadioButton[] radiosInGroup
    {
        get
        {
            return _radiosInGroup;
        }
    }

    public string groupName
    {
        get
        {
            return _groupName;
        }
    }

    void Awake()
    {
        if(radioGroupRoot == null)
        {
            radioGroupRoot = transform.parent;
        }

        // Root name plus number keeps equal numbers under different roots apart, e.g. root "Tabs"
        // with group 2 gives "Tabs2".
        _groupName = radioGroupRoot.name + radioGroup.ToString();
        GuiRadioGroupController.Subscribe(_groupName, this);
        // The result includes this radio itself. Only other radios' serialized radioGroup is read,
        // so their Awake need not have run yet. GetComponentsInChildren skips inactive children by
        // default.
        _radiosInGroup = FindAllInLocalGroup();
        _button = GetComponent<GuiButton>();
        _button.OnToggle += HandleOnButtonToggle;
    }

    public void ResetDefaults()
    {
        if(isDefault)
        {
            SetButtonToggle(true);
        }
        else
        {
            SetButtonToggle(false);
        }
    }

    public void SetButtonToggle(bool toggle)
    {
        _button.isToggled = toggle;
        _button.SetToggledState(toggle);
    }

    void HandleOnButtonToggle(GuiButton sender, bool toggle)
    {
        for(int i =0; i < _radiosInGroup.Length; i++)
        {
            GuiRadioButton radio = _radiosInGroup[i];

            if(radio.button != sender)
            {
                radio.SetButtonToggle(false);
            }
            else
            {
                radio.SetButtonToggle(true);
            }
        }
    }

    GuiRadioButton[] FindAllInLocalGroup()
    {
        List<GuiRadioButton> localRadios = new List<GuiRadioButton>();

        GuiRadioButton[] radios = radioGroupRoot.GetComponentsInChildren<GuiRadioButton>();

        for(int i = 0; i < radios.Length; i++)
        {
            GuiRadioButton currentRadio = radios[i];

            if(currentRadio.radioGroup == radioGroup)
            {                
                localRadios.Add(currentRadio);
            }
        }

        return localRadios.ToArray();
    }
}
