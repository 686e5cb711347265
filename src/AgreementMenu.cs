/*
 * Terms screen: either button plays a sound, destroys the screen, then reports true or false to
 * the callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 利用規約画面。同意したかを返す
/// </summary>
public class AgreementMenu : MonoBehaviour
{
	private Action<bool> callback;

	public void setDelegate(Action<bool> callback)
	{
		this.callback = callback;
	}

	public void OnClickAgree()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Decide);
		Close(true);
	}

	public void OnClickDecline()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Cancel);
		Close(false);
	}

	// 閉じてから結果を返す
	private void Close(bool agreeFlg)
	{
		// setDelegate must have been called before either button is pressed, because callback is
		// invoked here without a check.
		Destroy(gameObject);
		callback(agreeFlg);
	}
}
