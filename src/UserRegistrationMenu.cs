using System;
using UnityEngine;

/// <summary>
/// ユーザー登録画面。登録したかを返す
/// </summary>
public class UserRegistrationMenu : MonoBehaviour
{
	public void setDelegate(Action<bool> callback)
	{
	}
}
