using UnityEngine;

/// <summary>
/// ダンジョン前画面の魔神 1 体分の欄
/// </summary>
public class DungeonMajinContent : MonoBehaviour
{
	/// <summary>
	/// 項目名と値を出す (攻撃力、Lv. など)
	/// </summary>
	public void SetLabel(string title, int value)
	{
		GetComponent<UILabel>().text = title + " " + value;
	}
}
