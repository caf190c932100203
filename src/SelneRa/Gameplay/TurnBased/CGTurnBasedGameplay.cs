/*
 * Awake attaches a CGPhotonTurnManager to this GameObject and publishes it through the static
 * Manager field.
 */
using UnityEngine;


namespace SelneRa.Gameplay.TurnBased
{
    public class CGTurnBasedGameplay : MonoBehaviour
    {
        public static ITurnManager Manager;

        void Awake()
        {
            Manager = gameObject.AddComponent<CGPhotonTurnManager>();
        }
    }

}
