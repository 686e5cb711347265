/*
 * Yes/no popup: a setPopMenu_ variant stores the callback and labels, and each button passes its
 * answer to Close, which destroys the popup and then calls the callback. A variant must run before
 * a click, because Close calls callback directly. The item-shop variant wraps the caller's
 * callback so that a yes starts a BuyItem request for one item and a no does nothing.
 */
using System;
using UnityEngine;

/// <summary>
/// はい / いいえ を選ぶポップアップ。どちらを押しても閉じてから結果を返す
/// </summary>
public class PopUpSelectMenu : MonoBehaviour
{
	public enum EPopUpEnum
	{
		YES,
		NO
	}

	[SerializeField] private UILabel textLabel;
	[SerializeField] private UILabel stoneLabel;
	[SerializeField] private UILabel yesLabel;
	[SerializeField] private UILabel noLabel;
	[SerializeField] private GameObject noButton;

	private Action<EPopUpEnum> callback;

	public void setPopMenu_simple(Action<EPopUpEnum> callback, string text, string yesText, string noText)
	{
		this.callback = callback;
		textLabel.text = text;
		yesLabel.text = yesText;
		noLabel.text = noText;
	}

	/// <summary>
	/// 魔光石を使う確認。使う前と使った後の個数を出す
	/// </summary>
	public void setPopMenu_useStone(Action<EPopUpEnum> callback, string text, int beforeStone, int afterStone)
	{
		setPopMenu_simple(callback, text, "はい", "いいえ");
		stoneLabel.gameObject.SetActive(true);
		// Example: beforeStone 10 and afterStone 7 give the label 魔光石 10 → 7.
		stoneLabel.text = "魔光石 " + beforeStone + " → " + afterStone;
	}

	// OK だけのお知らせ
	public void setPopMenu_NotEnoughStone()
	{
		// The answer is ignored, and the no button is hidden so only the OK button remains.
		setPopMenu_simple(answer => { }, "魔光石が足りません", "OK", string.Empty);
		noButton.SetActive(false);
	}

	/// <summary>
	/// アイテムの購入。はいで 1 個買い、新しい所持データを返す
	/// </summary>
	public void setPopMenu_ItemShop(Action<UserItemParam> callback, UserItemParam itemParam)
	{
		setPopMenu_simple(answer =>
		{
			if (answer == EPopUpEnum.YES)
			{
				ModelManager.SetCoroutine(ModelManager.MenuDataModel.BuyItem(itemParam.id, (UserItemParam res) =>
				{
					// Storing under res.type keeps one entry per item type, as
					// UserDataModel.setItemList does, before the caller gets the new data.
					ModelManager.UserDataModel.itemDic[res.type] = res;
					callback(res);
				}));
			}
		}, itemParam.type + " を購入しますか？\n所持数 " + itemParam.number, "購入する", "やめる");
	}

	public void OnClickYes()
	{
		Close(EPopUpEnum.YES);
	}

	public void OnClickNo()
	{
		Close(EPopUpEnum.NO);
	}

	private void Close(EPopUpEnum answer)
	{
		// Unity runs Destroy at the end of the frame, so the callback still runs while the popup
		// object exists.
		Destroy(gameObject);
		callback(answer);
	}
}
