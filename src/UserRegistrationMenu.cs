using System;
using UnityEngine;

/// <summary>
/// ユーザー登録画面。登録したかを返す
/// </summary>
public class UserRegistrationMenu : MonoBehaviour
{
	// 名前欄 (既定の名前が入っている)
	[SerializeField] private UILabel nameLabel;

	private Action<bool> callback;

	public void setDelegate(Action<bool> callback)
	{
		this.callback = callback;
	}

	/// <summary>
	/// 名前欄の名前で登録し (Guid は保存される)、その Guid でログインしてから閉じる
	/// </summary>
	public void OnClickDecide()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Decide);
		ModelManager.SetCoroutine(ModelManager.MenuDataModel.Register(nameLabel.text, (UserData res) =>
			ModelManager.SetCoroutine(ModelManager.MenuDataModel.Login(res.guid, (UserParam user) =>
			{
				ModelManager.UserDataModel.uParam = user;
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
