/*
 * Keeps the logged-in user's data, reached through ModelManager: the UserParam from login, owned
 * items keyed by item type and each character's six equipment slots keyed by character id.
 * setItemList and SetAvatarEquipDict rebuild their dictionary from scratch, so entries missing
 * from a new list disappear, and a later item of the same type replaces an earlier one.
 */
using System.Collections.Generic;

/// <summary>
/// ログインしたユーザーのデータ
/// </summary>
public class UserDataModel
{
	public static UserDataModel Instance { get { return ModelManager.UserDataModel; } }

	public UserParam uParam;

	/// <summary>
	/// 所持アイテム(種類ごと)
	/// </summary>
	public Dictionary<UserItemType, UserItemParam> itemDic = new Dictionary<UserItemType, UserItemParam>();

	/// <summary>
	/// キャラクターごとの装備
	/// </summary>
	public Dictionary<int, UserEquipParam[]> avatarEquipDict = new Dictionary<int, UserEquipParam[]>();

	public int stamina
	{
		get { return uParam.stamina; }
	}

	public void setItemList(UserItemParam[] items)
	{
		itemDic.Clear();
		foreach (UserItemParam item in items)
		{
			itemDic[item.type] = item;
		}
	}

	public void SetAvatarEquipDict(UserCharacterParam[] characters)
	{
		avatarEquipDict.Clear();
		foreach (UserCharacterParam c in characters)
		{
			// The array index is the slot: 0 head, 1 face, 2 top, 3 bottom, 4 waist, 5 back.
			avatarEquipDict[c.character_id] = new UserEquipParam[] { c.head_equip, c.face_equip, c.top_equip, c.bottom_equip, c.waist_equip, c.back_equip };
		}
	}

	/// <summary>
	/// スタミナを更新する。maxStamina が負なら最大値はそのまま
	/// </summary>
	public void setNewStaminaParam(int stamina, int recoverSecond, int maxStamina)
	{
		// uParam must be stored before this and before stamina is read. Example: (30, 0, -1) sets
		// stamina to 30 and keeps max_stamina.
		uParam.stamina = stamina;
		if (maxStamina >= 0)
		{
			uParam.max_stamina = maxStamina;
		}
	}
}
