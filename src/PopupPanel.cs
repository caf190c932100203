using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shared message popup. A popup asked for while another is up waits in a queue, and CheckForPopup shows the
/// next one once the panel is free (a popup without buttons gives way to it at once). Title, message and button
/// texts are localization keys.
/// </summary>
public class PopupPanel : GuiPanel
{
	public UILabel _Title;
	public UILabel _Message;
	public GameObject _OkButton;
	public UILabel _OkText;
	public GameObject _CancelButton;
	public UILabel _CancelText;

	private readonly Queue<PopupData> mQueue = new Queue<PopupData>();
	private PopupData mData;

	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(_OkButton).onClick += go => Close(mData.onOkayClicked);
		UIEventListener.Get(_CancelButton).onClick += go => Close(mData.onCancelClicked);
	}

	public void ShowPanel(PopupData inData)
	{
		mQueue.Enqueue(inData);
		CheckForPopup();
	}

	/// <summary>inForce puts the popup up at once in place of the one shown.</summary>
	public void ShowPanel(PopupData inData, bool inForce)
	{
		if (inForce && isShown)
		{
			Hide(false);
		}
		ShowPanel(inData);
	}

	public void ShowPanel(string inMessage, bool inForce = false)
	{
		PopupData data = new PopupData();
		data.message = inMessage;
		ShowPanel(data, inForce);
	}

	public void ShowPanel(string inMessage, string inOkText, Action inOnOk, string inCancelText, Action inOnCancel, bool inShowCancel, bool inShowClose, bool inShowOk, Action inOnClose, bool inForce, string inTitle)
	{
		PopupData data = new PopupData();
		data.message = inMessage;
		data.okText = inOkText;
		data.onOkayClicked = inOnOk;
		data.cancelText = inCancelText;
		data.onCancelClicked = inOnCancel ?? inOnClose;
		data.showCancel = inShowCancel || inShowClose;
		data.showOk = inShowOk;
		data.title = inTitle;
		if (inForce && isShown)
		{
			Hide(false);
		}
		ShowPanel(data);
	}

	public void CheckForPopup()
	{
		if (mQueue.Count == 0 || isShown && (mData.showOk || mData.showCancel))
		{
			return;
		}
		if (isShown)
		{
			// A popup without buttons (a status such as "connecting") stands only until the next one.
			Hide(false);
		}
		mData = mQueue.Dequeue();
		Show(true);
		_Title.text = Localization.Get(mData.title);
		_Message.text = Localization.Get(mData.message);
		_OkText.text = Localization.Get(mData.okText);
		_CancelText.text = Localization.Get(mData.cancelText);
		_OkButton.SetActive(mData.showOk);
		_CancelButton.SetActive(mData.showCancel);
	}

	private void Close(Action inAction)
	{
		Hide(true);
		if (inAction != null)
		{
			inAction();
		}
	}
}
