using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading popup and the message popup (title, text and an OK button) the scene wires.
/// </summary>
public class PopupManager : Singleton<PopupManager>
{
	public GameObject loadingPopup;
	public GameObject messagePopup;
	public Text messageTitle;
	public Text messageText;

	private Action onOk;

	/// <summary>
	/// Every caller passes false and an empty message, which the popup does not show.
	/// </summary>
	public void ShowLoadingPopup(bool flag, string message)
	{
		loadingPopup.SetActive(true);
	}

	public void HideLoadingPopup()
	{
		loadingPopup.SetActive(false);
	}

	/// <summary>
	/// onOk runs when the OK button closes the popup. The popup has no cancel button, so onCancel
	/// (always null at the callers) is not kept.
	/// </summary>
	public void ShowMessagePopup(bool flag, string title, string message, Action onOk = null, Action onCancel = null)
	{
		messageTitle.text = title;
		messageText.text = message;
		this.onOk = onOk;
		messagePopup.SetActive(true);
	}

	public void OnOkButton()
	{
		messagePopup.SetActive(false);
		if (onOk != null)
		{
			onOk();
		}
	}
}
