/*
 * Declares a StateBase subclass whose only member is an empty constructor.
 */
using UnityEngine;

public class MatchSelectLogic : StateBase
{
    public MatchSelectLogic()
    {
	}
}
