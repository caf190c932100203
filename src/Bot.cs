/*
 * Stores a bot's difficulty and multiplayer tier as two public enum settings, with no behaviour of
 * its own.
 */
using UnityEngine;

public class Bot : MonoBehaviour {

    public enum MutiplayerType
    {
        beginner = 1,
        veteran = 2,
        king = 3
    }
    public enum BotDifficulty
    {
       easy,med,hard,bounme
    }

    public BotDifficulty  botDifficulty;
    /// <summary>
    /// Set explicitly because the tiers start at 1, so the enum's zero default would match no
    /// member.
    /// </summary>
    public MutiplayerType mutiplayerType = MutiplayerType.beginner;

 
    
}
