/*
 * First result page: InitMenu stores the character before and after the quest, CheckData is true
 * once the after value is set, and StartAnim fills in the labels, the exp gauge and the level-up
 * marker.
 */
using UnityEngine;

/// <summary>
/// リザルト 1 枚目: キャラクターの成長
/// </summary>
public class FirstResult : MonoBehaviour
{
	[SerializeField] private UILabel nameLabel;
	[SerializeField] private UILabel levelLabel;
	[SerializeField] private UILabel expLabel;
	// 次のレベルまでのゲージ
	[SerializeField] private UISprite expGauge;
	[SerializeField] private GameObject levelUpObject;

	private UserCharacterParam before;
	private UserCharacterParam after;

	public void InitMenu(UserCharacterParam beforeParam, UserCharacterParam afterParam, EndGameResponseParam endParam)
	{
		before = beforeParam;
		after = afterParam;
	}

	/// <summary>
	/// 表示の準備ができたか
	/// </summary>
	public bool CheckData()
	{
		return after != null;
	}

	public void StartAnim()
	{
		nameLabel.text = after.name;
		levelLabel.text = "Lv" + before.level + " → Lv" + after.level;
		expLabel.text = "獲得経験値 " + (after.exp - before.exp);
		// Gives the share of the current level's range: exp 150 between 100 and 300 gives 50/200 =
		// 0.25. The float cast keeps the division from dropping to 0.
		expGauge.fillAmount = (float)(after.exp - after.current_level_exp) / (after.next_level_exp - after.current_level_exp);
		levelUpObject.SetActive(after.level > before.level);
	}
}
