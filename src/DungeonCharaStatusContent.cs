/*
 * Shows one character's name and activates each majin slot only when the matching majin1–3 is not
 * null.
 */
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

	[SerializeField]
	private UILabel nameLabel;

	/// <summary>
	/// 名前を出し、魔神のいない欄は隠す
	/// </summary>
	public void SetCharacterParam(UserCharacterParam param)
	{
		this.nameLabel.text = param.name;
		UserMajinParam[] majins = new UserMajinParam[] { param.majin1, param.majin2, param.majin3 };
		// The loop follows MajinContents, so it must have at most three entries, or majins[i] goes
		// out of range.
		for (int i = 0; i < this.MajinContents.Length; i++)
		{
			this.MajinContents[i].gameObject.SetActive(majins[i] != null);
		}
	}
}
