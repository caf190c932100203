using System;

/// <summary>
/// One shot scenario of a match: its layout, the kick it calls for, the keeper's difficulty and whether it is the
/// match's climax (power) shot.
/// </summary>
[Serializable]
public class ScenarioData : ShotScenarioData
{
    public string name;
    public KickType kickType;
    public int goalieDifficulty;
    public bool climax;
}
