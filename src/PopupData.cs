using System;

/// <summary>
/// What a popup shows: title, message and its buttons, with the actions they run.
/// </summary>
public class PopupData
{
	public string title = string.Empty;
	public string message = string.Empty;
	public string okText = string.Empty;
	public string cancelText = string.Empty;
	public bool showOk = true;
	public bool showCancel;
	public Action onOkayClicked;
	public Action onCancelClicked;
}
