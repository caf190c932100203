using SelneRa;
using UnityEngine;

/// <summary>
/// The locker room: loads the article catalogue from the shipped data and holds the mannequin, whose widgets it hides
/// when a challenge is accepted while it is open.
/// </summary>
public class LockerRoomLogic : MonoBehaviour
{
    /// <summary>Null until a locker room has woken.</summary>
    public static ArticleCatalog articleCat;

    public Mannequin _Mannequin;

    void Awake()
    {
        if (articleCat == null)
        {
            articleCat = ResourceManager.LoadFromResources<ArticleCatalog>("ArticleCatalog");
        }
    }

    public void OnAcceptingChallenge()
    {
        _Mannequin.gameObject.SetActive(false);
    }
}
