using System;
using UnityEngine;

/// <summary>
/// 利用規約画面。同意したかを返す
/// </summary>
public class AgreementMenu : MonoBehaviour
{
	public void setDelegate(Action<bool> callback)
	{
	}
}
