/*
 * Sets optional header and body text on the dialog, hides each label whose text is null or empty,
 * and resizes the body's collider once after its next render.
 */
using UnityEngine;

public class DialogBoxTemplate : MonoBehaviour 
{
    public UILabel _Header;
    public UILabel _Content;
    public UISprite _Divider;

	public void UpdateDialogTemplate(string inHeaderText = "", string inContent = "")
    {
        if(_Header != null)
        {
            bool isHeaderActive = (!string.IsNullOrEmpty(inHeaderText));
            _Header.gameObject.SetActive(isHeaderActive);

            if(isHeaderActive)
                _Header.text = inHeaderText;
        }

        if(_Content != null)
        {
            bool isContentActive = (!string.IsNullOrEmpty(inContent));
            _Content.gameObject.SetActive(isContentActive);

            if(isContentActive)
                _Content.text = inContent;

            // The dialog itself is activated only when a content label is assigned.
            gameObject.SetActive(true);

            _Content.onRender += HandleOnContentRender;
        }

    }

    void HandleOnContentRender(Material mat)
    {
        // Unsubscribed first so each update call triggers exactly one resize.
        _Content.onRender -= HandleOnContentRender;
        _Content.ResizeCollider();
    }
}
