/*
 * Plain data holders: a BlitzData wraps one RandomBlitz, which pairs a stage with a list of
 * match-to-scenario entries.
 */
using System.Collections.Generic;

public class BlitzData
{
    public RandomBlitz randomBlitz;
}

public class RandomBlitz
{
    public int stage;
    public string _StageModel;
    public List<RandomScenarioData> randomScenarios = new List<RandomScenarioData>();
}

public class RandomScenarioData
{
    public int match;
    public int scenario;
}
