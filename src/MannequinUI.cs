/*
 * Debug wardrobe picker for a Mannequin. On Awake it dresses the mannequin in the first shirt,
 * shorts and shoes of the shared article catalogue; each OnGUI pass then draws a tab bar and one
 * button per article of the chosen tab, and pressing a button puts that article on through the
 * setter passed to DrawCollection.
 */
using System.Collections.Generic;
using UnityEngine;

public class MannequinUI : MonoBehaviour
{
    public Mannequin mann;

    private int toolbar;
    void Awake()
    {
        // Each catalogue list must be non-empty, since index 0 of an empty list throws.
        mann.shirt = LockerRoomLogic.articleCat.shirts[0];
        mann.shorts = LockerRoomLogic.articleCat.shorts[0];
        mann.shoes = LockerRoomLogic.articleCat.shoes[0];
    }

    void OnGUI()
    {
        // The current GUI matrix is saved so the scaling below is undone at the end and doesn't
        // leak into other OnGUI code.
        var matrix = GUI.matrix;
        // Screens larger than 1024 pixels on both sides get 4x scale, all others 2x.
        if (Screen.width > 1024 && Screen.height > 1024) {
            GUIUtility.ScaleAroundPivot(Vector2.one * 4, Vector2.zero);
        }
        else {
            GUIUtility.ScaleAroundPivot(Vector2.one * 2, Vector2.zero);
        }
        toolbar = GUILayout.Toolbar(toolbar, new[]{"Balls", "Shirts", "Shorts", "Shoes"});

        switch (toolbar) {
            case 1:
                DrawCollection(LockerRoomLogic.articleCat.shirts, mann.shirt, (a) => { mann.shirt = a; });
                break;
            case 2:
                DrawCollection(LockerRoomLogic.articleCat.shorts, mann.shorts, (a) => { mann.shorts = a; });
                break;
            case 3:
                DrawCollection(LockerRoomLogic.articleCat.shoes, mann.shoes, (a) => { mann.shoes = a; });
                break;
        }

        GUI.matrix = matrix;
    }

    private void DrawCollection<T>(List<T> list, T worn, System.Action<T> setter) where T: AbstractArticle
    {
        for (var i = 0; i < list.Count; i++) {
            // The worn article's button is disabled so it can't be picked again; GUI.enabled is
            // reset after each button so later controls stay active.
            GUI.enabled = worn != list[i];
            if (GUILayout.Button(list[i].name)) {
                setter(list[i]);
            }
            GUI.enabled = true;
        }
    }

}
