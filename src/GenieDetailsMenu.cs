/*
 * Majin detail popup, filled from a user majin and its master record: rarity stars, level, attack,
 * weapon name, skill motion text and icon texture.
 */
using UnityEngine;

/// <summary>
/// 魔神の詳細: レア度、レベル、攻撃力、武器、スキル、絵
/// </summary>
public class GenieDetailsMenu : MonoBehaviour
{
	[SerializeField] private UILabel rarityLabel;
	[SerializeField] private UILabel levelLabel;
	[SerializeField] private UILabel attackLabel;
	[SerializeField] private UILabel weaponLabel;
	[SerializeField] private UILabel skillLabel;
	[SerializeField] private GenieTextureSetting chara;

	/// <summary>
	/// 開いた画面を受け取る (閉じるときは自分を消すだけなので使わない)
	/// </summary>
	public void GetDungeonObject(GameObject dungeonObject)
	{
	}

	public void GetGenieDataForMajinParam(UserMajinParam majinParam)
	{
		MstMajin mst = ModelManager.MasterDataModel.GetMstMajin(majinParam.majin_id);
		// One star per rarity point; for example, rarity 3 shows ★★★.
		rarityLabel.text = new string('★', mst.rarity);
		levelLabel.text = "Lv." + majinParam.level;
		attackLabel.text = "攻撃力 " + majinParam.attack;
		// type is cast straight to WEAPON_TYPE, so a value with no named member prints as its
		// number.
		weaponLabel.text = ((WEAPON_TYPE)majinParam.type).ToString();
		skillLabel.text = mst.skill_motion;
		chara.SetGenieIconTexture(mst.id, GenieTextureManager.LoadTextureType.Icon);
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}
}
