/*
 * Shows a popup with one button: a setPopMenu overload fills the labels and window width, and
 * OnClickButton calls the stored callback first, then destroys the popup only when isClose was
 * set, so with isClose false the popup stays and the callback can run again.
 */
using UnityEngine;

/// <summary>
/// ボタン 1 つのポップアップ
/// </summary>
public class PopUpMenu : MonoBehaviour
{
	public delegate void closeFunc();

	[SerializeField] private UIWidget window;
	[SerializeField] private UILabel titleLabel;
	[SerializeField] private UILabel textLabel;
	[SerializeField] private UILabel buttonLabel;

	private closeFunc func;
	private bool isClose;

	public void setPopMenu(closeFunc func, string text, string buttonText, bool isClose, int width)
	{
		// The title is cleared here and func is set after the base call, because the four-argument
		// overload never changes func.
		setPopMenu(string.Empty, text, isClose, width);
		this.func = func;
		buttonLabel.text = buttonText;
	}

	/// <summary>
	/// isClose ならボタンで閉じる。width は窓の幅
	/// </summary>
	public void setPopMenu(string title, string text, bool isClose, int width)
	{
		titleLabel.text = title;
		textLabel.text = text;
		this.isClose = isClose;
		window.width = width;
	}

	public void setTextColor(Color color)
	{
		textLabel.color = color;
	}

	public void OnClickButton()
	{
		if (func != null)
		{
			func();
		}
		if (isClose)
		{
			Destroy(gameObject);
		}
	}
}
