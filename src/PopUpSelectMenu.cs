using System;
using UnityEngine;

/// <summary>
/// はい / いいえ を選ぶポップアップ
/// </summary>
public class PopUpSelectMenu : MonoBehaviour
{
	public enum EPopUpEnum
	{
		YES,
		NO
	}

	public void setPopMenu_simple(Action<EPopUpEnum> callback, string text, string yesText, string noText)
	{
	}

	/// <summary>
	/// 魔光石を使う確認。使う前と使った後の個数を出す
	/// </summary>
	public void setPopMenu_useStone(Action<EPopUpEnum> callback, string text, int beforeStone, int afterStone)
	{
	}

	public void setPopMenu_NotEnoughStone()
	{
	}

	/// <summary>
	/// アイテムの購入。買えたら新しい所持データを返す
	/// </summary>
	public void setPopMenu_ItemShop(Action<UserItemParam> callback, UserItemParam itemParam)
	{
	}
}
