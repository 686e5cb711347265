using UnityEngine;

/// <summary>
/// ダンジョン前画面のキャラクター 1 人分のページ
/// </summary>
public class DungeonCharaStatusContent : MonoBehaviour
{
	// 3D モデルを置く位置
	public Transform ModelAdjuster;

	// 魔神 3 体分の欄
	public DungeonMajinContent[] MajinContents;

	public void SetCharacterParam(UserCharacterParam param)
	{
	}
}
