using System.Collections.Generic;
using SelneRa.Facebook;
using UnityEngine;

/// <summary>
/// The locker room's model: the articles it wears, kept in the player's saved data under their ArticleType names
/// (the first article put on, the start-up dressing, is no choice and is not saved; a change is), and the renderers
/// they are drawn with. The saved outfit is worn again once the player signs in.
/// </summary>
public class Mannequin : Singleton<Mannequin>
{
    public SkinnedMeshRenderer shirtRenderer;
    public SkinnedMeshRenderer shortsRenderer;

    private Shirt mShirt;
    private Shorts mShorts;
    private Shoes mShoes;

    public Shirt shirt
    {
        get { return mShirt; }
        set { mShirt = Wear(ArticleType.shirt, mShirt, value); }
    }

    public Shorts shorts
    {
        get { return mShorts; }
        set { mShorts = Wear(ArticleType.shorts, mShorts, value); }
    }

    public Shoes shoes
    {
        get { return mShoes; }
        set { mShoes = Wear(ArticleType.shoes, mShoes, value); }
    }

    void Awake()
    {
        RegisterSingleton(this);
    }

    void Start()
    {
        if (FacebookManager.Instance != null)
        {
            FacebookManager.Instance.OnLogin += signedIn => LoadOutfitDataFromDatabase();
        }
    }

    /// <summary>Dresses in the articles the saved data names; an article not found there stays as worn.</summary>
    public void LoadOutfitDataFromDatabase()
    {
        mShirt = Saved(LockerRoomLogic.articleCat.shirts, ArticleType.shirt) ?? mShirt;
        mShorts = Saved(LockerRoomLogic.articleCat.shorts, ArticleType.shorts) ?? mShorts;
        mShoes = Saved(LockerRoomLogic.articleCat.shoes, ArticleType.shoes) ?? mShoes;
    }

    private static T Wear<T>(ArticleType inType, T inWorn, T inArticle) where T : AbstractArticle
    {
        if (inWorn != null)
        {
            UserData.SaveObject(inType.ToString(), inArticle.ID);
        }
        return inArticle;
    }

    private static T Saved<T>(List<T> inList, ArticleType inType) where T : AbstractArticle
    {
        string id = UserData.GetString(inType.ToString(), null);
        return inList.Find(article => article.ID == id);
    }
}
