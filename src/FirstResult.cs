using UnityEngine;

/// <summary>
/// リザルト 1 枚目: キャラクターの成長
/// </summary>
public class FirstResult : MonoBehaviour
{
	public void InitMenu(UserCharacterParam beforeParam, UserCharacterParam afterParam, EndGameResponseParam endParam)
	{
	}

	/// <summary>
	/// 表示の準備ができたか
	/// </summary>
	public bool CheckData()
	{
		return false;
	}

	public void StartAnim()
	{
	}
}
