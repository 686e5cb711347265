/*
 * Registration screen that reports through the callback given to setDelegate, which must be set
 * before either button is used because Close calls it directly. Cancel closes with false at once;
 * Decide closes with true only inside the login reply, so until both replies arrive the screen
 * stays open.
 */
using System;
using UnityEngine;

/// <summary>
/// ユーザー登録画面。登録したかを返す
/// </summary>
public class UserRegistrationMenu : MonoBehaviour
{
	// 名前の入力欄 (既定の名前が入っている)
	[SerializeField] private UIInput nameInput;

	private Action<bool> callback;

	public void setDelegate(Action<bool> callback)
	{
		this.callback = callback;
	}

	/// <summary>
	/// 入力された名前で登録し (Guid は保存される)、その Guid でログインし招待コードを保存してから閉じる
	/// </summary>
	public void OnClickDecide()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Decide);
		ModelManager.SetCoroutine(ModelManager.MenuDataModel.Register(nameInput.value, (UserData res) =>
			ModelManager.SetCoroutine(ModelManager.MenuDataModel.Login(res.guid, (UserParam user) =>
			{
				ModelManager.UserDataModel.uParam = user;
				Config.inviteCode_For_ContactUs = user.invite_code;
				Config.SaveConfig();
				Close(true);
			}))));
	}

	public void OnClickCancel()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Cancel);
		Close(false);
	}

	private void Close(bool decideFlg)
	{
		Destroy(gameObject);
		callback(decideFlg);
	}
}
