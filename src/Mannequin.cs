using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The locker room's model: the articles it wears, kept in the player's saved data under their ArticleType names, and
/// the renderers they are drawn with.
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
        set { mShirt = Wear(ArticleType.shirt, value); }
    }

    public Shorts shorts
    {
        get { return mShorts; }
        set { mShorts = Wear(ArticleType.shorts, value); }
    }

    public Shoes shoes
    {
        get { return mShoes; }
        set { mShoes = Wear(ArticleType.shoes, value); }
    }

    void Awake()
    {
        RegisterSingleton(this);
    }

    /// <summary>Dresses in the articles the saved data names; an article not found there stays as worn.</summary>
    public void LoadOutfitDataFromDatabase()
    {
        mShirt = Saved(LockerRoomLogic.articleCat.shirts, ArticleType.shirt) ?? mShirt;
        mShorts = Saved(LockerRoomLogic.articleCat.shorts, ArticleType.shorts) ?? mShorts;
        mShoes = Saved(LockerRoomLogic.articleCat.shoes, ArticleType.shoes) ?? mShoes;
    }

    private static T Wear<T>(ArticleType inType, T inArticle) where T : AbstractArticle
    {
        UserData.SaveObject(inType.ToString(), inArticle.ID);
        return inArticle;
    }

    private static T Saved<T>(List<T> inList, ArticleType inType) where T : AbstractArticle
    {
        string id = UserData.GetString(inType.ToString(), null);
        return inList.Find(article => article.ID == id);
    }
}
