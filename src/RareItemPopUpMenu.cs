/*
 * Fills a fixed set of label rows with one dungeon's rare drops from master data, one drop per row
 * by index; rows past the drop count are hidden, and drops past the row count are not shown.
 * Material drops show type, star rarity and owned count; any other drop type is read as a map and
 * shows its name and owned count, 0 when not owned.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// レアドロップ一覧のポップアップ: ドロップごとに名前と所持数を 1 行ずつ出す
/// </summary>
public class RareItemPopUpMenu : MonoBehaviour
{
	[SerializeField] private UILabel[] rows;

	public void SetRareItemData(int dungeonId, UserMaterialParam[] materialParams, MapGenreParam[] mapParams)
	{
		MstDungeonDropItem[] drops = ModelManager.MasterDataModel.GetMstDungeon(dungeonId).rare_drops;
		for (int i = 0; i < rows.Length; i++)
		{
			rows[i].gameObject.SetActive(i < drops.Length);
			if (i >= drops.Length)
			{
				continue;
			}
			int id = drops[i].id;
			if (drops[i].type == PresentType.MATERIAL)
			{
				MstMaterial material = ModelManager.MasterDataModel.GetMstMaterial(id);
				UserMaterialParam have = Array.Find(materialParams, m => m.material_id == id);
				rows[i].text = (MaterialType)material.type + " ★" + material.rarity + " 所持 " + (have != null ? have.number : 0);
			}
			else
			{
				// SelectMany flattens the maps of every genre, so the first map with this id
				// counts when ids repeat.
				UserMapParam have = mapParams.SelectMany(g => g.maps).FirstOrDefault(m => m.map_id == id);
				rows[i].text = ModelManager.MasterDataModel.GetMstMap(id).name + " 所持 " + (have != null ? have.count : 0);
			}
		}
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}
}
