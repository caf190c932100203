using UnityEngine;

/// <summary>
/// One row of the league list: the league (named by its object) with its rank; the top league's row and the
/// player's own league are marked.
/// </summary>
public class LeagueTemplate : MonoBehaviour
{
    public UILabel _Name;
    public UILabel _Rank;
    public GameObject _TopMark;
    public GameObject _PlayerMark;

    public void Init(int inRank, bool inIsTopRow, bool inIsLocalPlayer)
    {
        _Name.text = Localization.Get(name);
        _Rank.text = inRank.ToString();
        _TopMark.SetActive(inIsTopRow);
        _PlayerMark.SetActive(inIsLocalPlayer);
    }
}
