/*
 * Empty subclass of GuiPanel, so all its behavior comes from the base class.
 */
using UnityEngine;

public class PlayerNameCustomizer : GuiPanel
{
}
