using System;
using UnityEngine;

/// <summary>
/// 端末の共有機能
/// </summary>
public static class MySocialSystem
{
	/// <summary>
	/// メーラーを開く (件名と本文は URL エスケープする)
	/// </summary>
	public static void e_Mail(string to, string subject, string body)
	{
		Application.OpenURL("mailto:" + to + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
	}
}
