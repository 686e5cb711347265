/*
 * Clones the row template once for each party member and labels each clone with the member's name
 * and level, putting ▶ in front of the current actor. Clicking a row passes that member to the
 * opener's DungeonChallengeMenu and destroys the list.
 */
using System;
using UnityEngine;

/// <summary>
/// キャラクター選択一覧: 1 人 1 行。選ぶと開いた画面の OnClickCharacterListMenu を呼んで閉じる
/// </summary>
public class CharacterListMenu : MonoBehaviour
{
	// 行のひな形
	[SerializeField] private GameObject row;

	public void InitMenu(GameObject parent, ActorName[] partyActor, ActorName nowActor)
	{
		foreach (ActorName actor in partyActor)
		{
			// Each click handler gets its own copy of the member, so a handler does not report the
			// last member of the loop.
			ActorName a = actor;
			UserCharacterParam chara = Array.Find(ModelManager.UserDataModel.uParam.characters, c => c.character_id == (int)a);
			GameObject obj = (GameObject)Instantiate(row);
			obj.transform.SetParent(row.transform.parent, false);
			obj.name = "Row_" + a;
			obj.GetComponent<UILabel>().text = (a == nowActor ? "▶ " : string.Empty) + chara.name + " Lv." + chara.level;
			EventDelegate.Set(obj.GetComponent<UIButton>().onClick, delegate
			{
				parent.GetComponent<DungeonChallengeMenu>().OnClickCharacterListMenu(a);
				Destroy(gameObject);
			});
		}
		// The template is hidden only after cloning, so the clones stay visible and share its
		// parent.
		row.SetActive(false);
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}
}
