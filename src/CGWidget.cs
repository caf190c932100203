using UnityEngine;

/// <summary>
/// A row or item of a menu: a label and a sprite, and its index in the menu's data.
/// </summary>
public class CGWidget : MonoBehaviour
{
	public UILabel _Label;
	public UISprite _Sprite;

	private int mIndex;

	/// <summary>Sets the label's text; inShow also makes the label visible.</summary>
	public void SetText(string inText, bool inShow = false)
	{
		_Label.text = inText;
		if (inShow)
		{
			_Label.gameObject.SetActive(true);
		}
	}

	/// <summary>Makes the widget's button unclickable or clickable again; inGreyOut also greys its sprite.</summary>
	public void SetDisabled(bool inDisabled, bool inGreyOut = true)
	{
		UIButton button = GetComponent<UIButton>();
		if (button != null)
		{
			button.isEnabled = !inDisabled;
		}
		if (inGreyOut && _Sprite != null)
		{
			_Sprite.color = inDisabled ? Color.grey : Color.white;
		}
	}

	public void SetIndex(int inIndex)
	{
		mIndex = inIndex;
	}

	public int GetIndex()
	{
		return mIndex;
	}

	public virtual void Awake()
	{
	}

	public void SetVisibility(bool inVisible)
	{
		gameObject.SetActive(inVisible);
	}

	public void SetSprite(string inSpriteName)
	{
		_Sprite.spriteName = inSpriteName;
	}

	/// <summary>Plays the named clip on the widget's Anim3D.</summary>
	public void PlayAnim(string inAnimName)
	{
		Anim3D anim = GetComponent<Anim3D>();
		if (anim != null)
		{
			anim.Play(inAnimName);
		}
	}

	/// <summary>Shows the texture at the path (from the asset bundles) on the widget's UITexture.</summary>
	public void SetTextureFromBundle(string inPath)
	{
		UITexture texture = GetComponentInChildren<UITexture>();
		if (texture != null)
		{
			texture.mainTexture = Resources.Load<Texture>(inPath);
		}
	}

	/// <summary>Shows the picture at the path (art: a blank placeholder of that name) on the widget's UITexture.</summary>
	public void SetTexture(string inPath)
	{
		GetComponent<UITexture>().mainTexture = SelneRa.ResourceManager.LoadFromResources<Texture>(inPath);
	}
}
