/*
 * One row of the treasure map list, filled either as one of the player's map genres or as another
 * user's room, reporting a tap to the nearest TreasuremapMenu among its parents. GetMapData hides
 * the owner label and GetRoomData hides the count label. Exactly one of the two should be called
 * per row, because OnClick chooses the room or map branch by whether roomParam is set.
 */
using UnityEngine;

/// <summary>
/// 宝の地図一覧の 1 行 (地図またはルーム)
/// </summary>
public class TreasuremapListContent : MonoBehaviour
{
	[SerializeField] private UILabel nameLabel;		//地図ジャンル名 / ルームのダンジョン名
	[SerializeField] private UILabel countLabel;	//所持枚数
	[SerializeField] private UILabel ownerLabel;	//部屋主の名前

	private MapGenreParam mapGenreParam;
	private UserRoomParam roomParam;

	//自分の地図: ジャンル名と所持枚数の合計
	public void GetMapData(MapGenreParam mapGenreParam)
	{
		this.mapGenreParam = mapGenreParam;
		nameLabel.text = ModelManager.MasterDataModel.GetMstMapGenre(mapGenreParam.map_genre).name;
		int count = 0;
		foreach (UserMapParam map in mapGenreParam.maps)
		{
			count += map.count;
		}
		// Example: maps with counts 2 and 3 give ×5; a genre with no maps gives ×0.
		countLabel.text = "×" + count;
		ownerLabel.gameObject.SetActive(false);
	}

	//ルーム: ダンジョン名と部屋主
	public void GetRoomData(UserRoomParam roomParam)
	{
		this.roomParam = roomParam;
		nameLabel.text = ModelManager.MasterDataModel.GetMstDungeon(roomParam.quest_id).name;
		ownerLabel.text = roomParam.user.name;
		countLabel.gameObject.SetActive(false);
	}

	//行のタップ (NGUI が OnClick を送る)
	public void OnClick()
	{
		TreasuremapMenu menu = NGUITools.FindInParents<TreasuremapMenu>(gameObject);
		if (roomParam != null)
		{
			menu.OnClickTreasureListContentForFriend(ModelManager.MasterDataModel.GetMstDungeon(roomParam.quest_id), roomParam.room);
		}
		else
		{
			menu.OnClickTreasureListContentForMyMap(mapGenreParam);
		}
	}
}
