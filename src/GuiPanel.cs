using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the game's panels. Show activates the panel and plays _InAnimName on its own Anim3D, and OnShown runs when
/// that ends; Hide plays _OutAnimName and, when it ends, deactivates the panel and runs OnHidden and
/// OnTweenOutComplete. Without an Anim3D, or with animate false, both happen at once. Every Anim3D under the panel
/// reports the end of its clips to OnAnimDone.
/// </summary>
public class GuiPanel : MonoBehaviour
{
	public string _InAnimName = "In";
	public string _OutAnimName = "Out";

	public event Action OnTweenOutComplete;

	private static readonly List<GuiPanel> mActivePanels = new List<GuiPanel>();

	private Anim3D mAnim;
	private bool mIsShown;
	private bool mIsHiding;

	/// <summary>The panels shown and not yet hidden, in the order they were shown.</summary>
	public static IEnumerable<GuiPanel> activePanels
	{
		get
		{
			mActivePanels.RemoveAll(panel => panel == null);
			return mActivePanels;
		}
	}

	public bool isShown
	{
		get { return mIsShown; }
	}

	protected virtual void Awake()
	{
		CacheAnims();
	}

	/// <summary>Readies the panel at the start of the scene: a panel not shown yet is hidden.</summary>
	public virtual void Init()
	{
		CacheAnims();
		if (!mIsShown)
		{
			gameObject.SetActive(false);
		}
	}

	protected void CacheAnims()
	{
		mAnim = GetComponent<Anim3D>();
		foreach (Anim3D anim in GetComponentsInChildren<Anim3D>(true))
		{
			anim.OnAnimDone -= OnAnimDone;
			anim.OnAnimDone += OnAnimDone;
		}
	}

	public virtual void Show(bool animate = true)
	{
		if (mIsShown)
		{
			return;
		}
		mIsShown = true;
		mIsHiding = false;
		mActivePanels.Remove(this);
		mActivePanels.Add(this);
		gameObject.SetActive(true);
		CacheAnims();
		if (animate && mAnim != null)
		{
			mAnim.Play(_InAnimName);
		}
		else
		{
			OnShown();
		}
	}

	public virtual void Hide(bool animate = true)
	{
		mIsShown = false;
		if (animate && mAnim != null && gameObject.activeInHierarchy)
		{
			mIsHiding = true;
			mAnim.Play(_OutAnimName);
		}
		else
		{
			OnHideDone();
		}
	}

	private void OnHideDone()
	{
		mIsHiding = false;
		mActivePanels.Remove(this);
		gameObject.SetActive(false);
		OnHidden();
		if (OnTweenOutComplete != null)
		{
			OnTweenOutComplete();
		}
	}

	protected virtual void OnShown()
	{
	}

	protected virtual void OnHidden()
	{
	}

	protected virtual void OnAnimDone(Anim3D anim3D, string inAnimName)
	{
		if (anim3D != mAnim)
		{
			return;
		}
		if (inAnimName == _InAnimName && mIsShown)
		{
			OnShown();
		}
		else if (inAnimName == _OutAnimName && mIsHiding)
		{
			OnHideDone();
		}
	}

	public virtual void Update()
	{
	}

	protected virtual void OnDestroy()
	{
	}
}
