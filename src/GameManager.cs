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
				world = new GameObject("World").transform;
			}
			return world;
		}
	}

	// 乱入したルーム名
	public static string ConnectiongRoomName;

	/// <summary>
	/// クエストを始める
	/// </summary>
	public static void Initialize(int questId, ActorName actorName, bool isMulti, string room)
	{
	}

	/// <summary>
	/// ルームに入る
	/// </summary>
	public static IEnumerator ConnectTargetRoom(string room, Action onSuccess, Action onFail)
	{
		yield break;
	}
}
