/*
 * Empty subclass of CGUIMenu that adds no members of its own.
 */
using UnityEngine;

public class UiCustomNames : CGUIMenu
{
}
