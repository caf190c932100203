using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One match: its stage and the shot scenarios it plays in turn (src/Resources/Matches/&lt;Stage&gt;_&lt;n&gt;.json for the
/// career; built at run time for multiplayer). id is the career match number the quest file names.
/// </summary>
public class MatchData : ScriptableObject
{
    public enum Type
    {
        Career,
        EVENT,
        FTUE,
        FREEKICK,
        Blitz,
        RealTimeMultiplayer,
        TurnBasedMultiplayer
    }

    public int id;
    public Type type;
    public Stage stage;
    public string stageModel;
    public int scoreBonus;
    public List<ScenarioData> scenarios = new List<ScenarioData>();

    /// <summary>The match's quest from the quest file, set by QuestManager when the level is readied (null: none).</summary>
    [NonSerialized]
    public CGQuestData _QuestData;
}
