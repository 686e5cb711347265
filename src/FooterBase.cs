/*
 * Back-button footer: SetButtonCallback stores a target and a method name and shows the button,
 * SetState clears them and hides it, and OnClickBack calls SendMessage on the target only while
 * one is set.
 */
using UnityEngine;

/// <summary>
/// フッター: 戻るボタンを押すと登録された相手にメッセージを送る
/// </summary>
public class FooterBase : MonoBehaviour
{
	public enum FooterButtonEnum
	{
		Back
	}

	public enum FooterState
	{
		BackDelete
	}

	[SerializeField] private GameObject backButton;

	private GameObject target;
	private string method;

	public void SetButtonCallback(FooterButtonEnum button, GameObject target, string method)
	{
		this.target = target;
		this.method = method;
		backButton.SetActive(true);
	}

	public void SetState(FooterState state)
	{
		// BackDelete: 戻るボタンの登録を消す
		target = null;
		backButton.SetActive(false);
	}

	public void OnClickBack()
	{
		if (target != null)
		{
			target.SendMessage(method);
		}
	}
}
