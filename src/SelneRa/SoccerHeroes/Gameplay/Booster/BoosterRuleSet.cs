using System;

namespace SelneRa.SoccerHeroes.Gameplay.Booster
{
    /// <summary>A booster a match offers in a slot: its icon key, its type, and whether the player fires it (active) or it works from the start (passive).</summary>
    [Serializable]
    public class BoosterRuleSet
    {
        public string _Key;
        public PowerupType _Type = PowerupType.Undefined;
        public bool _IsActiveBooster = true;
    }
}
