/*
 * Static quest state. Initialize records the quest, actor, multiplayer flag and room, clears
 * CurrentGameData and starts the start_quest request, which fills CurrentGameData only on success,
 * so callers wait until it is not null. The reward counters and coop players are plain statics.
 * ConnectTargetRoom fetches the room list and calls onSuccess or onFail depending on whether a
 * room name matches exactly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// クエスト中のゲーム進行
/// </summary>
public class GameManager : MonoBehaviour
{
	public static int QuestID;
	public static bool IsCleared;
	public static StartQuestResponseParam CurrentGameData;

	// 獲得したもの
	public static int CoinNum;
	public static int GeniePoint;
	public static int CommonDropNum;
	public static int RareDropNum;
	public static int[] ClearedMisson;

	// 協力プレイの仲間 (ユーザーID → ユーザー)
	public static Dictionary<string, UserParam> CoopPlayerParamDic = new Dictionary<string, UserParam>();

	// ゲーム世界の親 (最初に使ったとき作る)
	private static Transform world;
	public static Transform worldTrans
	{
		get
		{
			if (world == null)
			{
				// Unity's == null is also true for a destroyed object, so a destroyed World is
				// replaced by a new one on the next access.
				world = new GameObject("World").transform;
			}
			return world;
		}
	}

	// 乱入したルーム名
	public static string ConnectiongRoomName;

	// 使うキャラクター、協力プレイできるか、入るルーム (空なら新しく作る)
	public static ActorName PlayerActor;
	public static bool IsMulti;
	public static string Room;

	/// <summary>
	/// クエストを始める: 開始を通信し、返ったゲームを CurrentGameData に持つ
	/// </summary>
	public static void Initialize(int questId, ActorName actorName, bool isMulti, string room)
	{
		QuestID = questId;
		PlayerActor = actorName;
		IsMulti = isMulti;
		Room = room;
		CurrentGameData = null;
		ModelManager.SetCoroutine(ModelManager.MenuDataModel.StartQuest(questId, delegate(StartQuestResponseParam res)
		{
			CurrentGameData = res;
		}));
	}

	/// <summary>
	/// ルームに入る: 募集中のルームにあれば onSuccess、無ければ onFail
	/// </summary>
	public static IEnumerator ConnectTargetRoom(string room, Action onSuccess, Action onFail)
	{
		bool found = false;
		yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetRooms(delegate(GetRoomsResponseParam res)
		{
			found = Array.Exists(res.rooms, r => r.room == room);
		}));
		// If the request fails, the callback never runs and found stays false, so a failed request
		// also ends in onFail.
		if (found)
		{
			onSuccess();
		}
		else
		{
			onFail();
		}
	}
}
