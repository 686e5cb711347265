using UnityEngine;

/// <summary>
/// 閉じるボタンだけのポップアップ
/// </summary>
public class PopUpMenu : MonoBehaviour
{
	public delegate void closeFunc();

	public void setPopMenu(closeFunc func, string text, string buttonText, bool isClose, int width)
	{
	}

	public void setPopMenu(string title, string text, bool isClose, int width)
	{
	}

	public void setTextColor(Color color)
	{
	}
}
