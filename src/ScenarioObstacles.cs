/*
 * Components that tag scenario obstacles with a type and difficulty, plus a parent holding a list
 * of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstaclesParent : MonoBehaviour {
    public List<ScenarioObstacles> _ObstaclesCached = new List<ScenarioObstacles>();
}

public class ScenarioObstacles : MonoBehaviour {
    public ObstacleType _Type;
    public DefenderDifficulty _Difficulty;
}

public class ObCliff : ScenarioObstacles {
}

public class ObBoat:ScenarioObstacles {
}
