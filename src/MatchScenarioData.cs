/*
 * Builds and converts multiplayer match descriptions. MultiplayerMatchData is a serializable stage
 * id plus a list of match/scenario id pairs, either drawn at random by GenerateRandomMatchData
 * through ScenarioManager or supplied through SetMatchData. GetMatchDataToSetup turns whichever
 * was stored last into a runtime MatchData, resolving each id pair through ScenarioManager, and
 * registers it with StageManager. Init only sets the match type that is copied onto that result.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MatchScenarioData
{
    public int MatchID;
    public int ScenarioID;

    public MatchScenarioData()
    {
        MatchID = 0;
        ScenarioID = 0;
    }
}

[System.Serializable]
public class MultiplayerMatchData
{   
    public int _Stage;

    /// <summary>
    /// Initialized empty so a new instance has no scenarios rather than a null array.
    /// </summary>
    public MatchScenarioData[] _Scenarios = new MatchScenarioData[0];
}

public class MultiplayerMatch
{
    MatchData.Type mMatchType;

    MultiplayerMatchData mMatchGenerated = new MultiplayerMatchData();

    public void Init(MatchData.Type type)
    {
        mMatchType = type;
    }
    
    public void SetMatchData(MultiplayerMatchData matchData)
    {
        mMatchGenerated = matchData;
    }
    
    
    public MultiplayerMatchData GenerateRandomMatchData(int stageId, int scenariosCount)
    {
        // A new object on each call; when ScenarioManager is missing or not ready, the result
        // keeps the stage with an empty scenario array and the problem is only logged.
        mMatchGenerated = new MultiplayerMatchData();
        mMatchGenerated._Stage = stageId;

        if(ScenarioManager.pInstance != null && ScenarioManager.pInstance.IsReady())
        {
            mMatchGenerated._Scenarios = ScenarioManager.pInstance.GetRandomScenarios((Stage)stageId).ToArray();
        }
        else 
        {
            SelneRa.CGDebug.LogException("ScenarioManager isn't ready, scenarios wont be populated for multiplayer random match " + (Stage)stageId, SelneRa.CGDebug.Priority.High);
        }

        
        return mMatchGenerated;    
    }
    
    public MatchData GetMatchDataToSetup()
    {
        // A fresh ScriptableObject on each call; stageModel comes from the stage's first listed
        // match and stays unset if the stage has none.
        MatchData customMatchData = ScriptableObject.CreateInstance<MatchData>();
        customMatchData.stage = (Stage) mMatchGenerated._Stage;
        MatchData[] stageMatches = StageManager.GetMatches(customMatchData.stage);
		if (stageMatches.Length > 0)
 		{
 		    customMatchData.stageModel = StageManager.Instance.GetStagePath(stageMatches[0].stage);
 		}
        
		customMatchData.scenarios = new List<ScenarioData>();
        // The global current stage is changed as a side effect of building this data.
        StageManager.currentStage = customMatchData.stage;

        if (mMatchGenerated != null)
        {
            for (int i = 0; i < mMatchGenerated._Scenarios.Length; i++)
            {
                MatchScenarioData md = mMatchGenerated._Scenarios[i];

                ScenarioData currScenario = null;
                
                try 
                {
                    // Lookup errors are caught per entry and logged with both ids, so one bad pair
                    // is skipped while the rest still load; a null result is skipped silently.
                    currScenario = ScenarioManager.pInstance.GetScenarioData(md);

                    if(currScenario != null)
                    {
                        customMatchData.scenarios.Add(currScenario);
                    }

                }
                catch(System.Exception exception)
                {
                    Debug.LogError(exception.Message + ": MatchID :" + md.MatchID + ": ScenarioID :" + md.ScenarioID);
                }
                
            }
        }
        
        customMatchData.scoreBonus = 0;
        // The match type comes from Init, so without that call the field keeps its default value.
        customMatchData.id = -1;
        customMatchData.type = mMatchType;
        StageManager.SetCustomMatchData(customMatchData);
        return customMatchData;
    }
    
    public MultiplayerMatchData GetGeneratedMatchData()
    {
        return mMatchGenerated;
    }
}
