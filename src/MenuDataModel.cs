/*
 * Menu server calls and on-device JSON storage. Each endpoint wraps APIBase.Request with a form
 * built from key/value pairs, usually including the saved guid. Some endpoints change the response
 * before calling back: Register saves the returned user data, GetEventQuests stamps the receipt
 * time and GetFriends filters by status. Files are stored as <key>.json under persistentDataPath
 * and go through LitJson. Guid loads UserData on first use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;

/// <summary>
/// メニューで使う通信と、端末に保存するデータ(ユーザーの Guid など)
/// 通信はどれも IEnumerator を返すので ModelManager.SetCoroutine で回す
/// </summary>
public class MenuDataModel : APIBase
{
	public static MenuDataModel Instance { get { return ModelManager.MenuDataModel; } }

	/// <summary>
	/// 通信が終わったら通信中マスクを自動で消すか
	/// </summary>
	public bool IsAutoDeleteConnetingMask = true;

	private UserData userData;

	/// <summary>
	/// 保存されているユーザーの Guid。無ければ null
	/// </summary>
	public string Guid
	{
		get
		{
			// After ClearCache, the next read reloads from disk; if there is no file, a new
			// UserData is used.
			if (userData == null)
			{
				LoadDataModel();
			}
			return userData.guid;
		}
	}

	#region 保存データ

	private static string DataPath(string key)
	{
		return Path.Combine(Application.persistentDataPath, key + ".json");
	}

	public void SaveData<T>(string key, ref T data)
	{
		// Replaces any earlier file for the key; the key becomes the file name, for example
		// StoryOpenData.json.
		File.WriteAllText(DataPath(key), JsonMapper.ToJson(data));
	}

	/// <summary>
	/// 保存されたデータ。無ければ既定値
	/// </summary>
	public T LoadData<T>(string key)
	{
		// A missing file gives default(T), which is null for reference types; callers replace it
		// with ??, as LoadDataModel and DungeonMenu do.
		return File.Exists(DataPath(key)) ? ToObject<T>(File.ReadAllText(DataPath(key))) : default(T);
	}

	public void LoadDataModel()
	{
		userData = LoadData<UserData>("UserData") ?? new UserData();
	}

	/// <summary>
	/// 読み込み済みのデータを捨て、次に使うとき保存データから読み直す
	/// </summary>
	public void ClearCache()
	{
		userData = null;
	}

	/// <summary>
	/// メモリ上のユーザーデータを空にする
	/// </summary>
	public void resetData()
	{
		// Unlike ClearCache, this keeps an empty object in memory, so Guid does not read the file
		// again.
		userData = new UserData();
	}

	public void DeleteGuid()
	{
		// Removes only the file; userData in memory keeps its guid until ClearCache or resetData
		// runs.
		File.Delete(DataPath("UserData"));
	}

	#endregion

	#region 通信

	private static WWWForm Form(params object[] keyValues)
	{
		WWWForm form = new WWWForm();
		// Arguments are read as key, value pairs, so their count must be even. Values go through
		// Convert.ToString: true becomes True and 5 becomes 5.
		for (int i = 0; i < keyValues.Length; i += 2)
		{
			form.AddField((string)keyValues[i], Convert.ToString(keyValues[i + 1]));
		}
		return form;
	}

	public IEnumerator GetVersionInfo(string version, Action<VersionInfoParam> callback, Action<Dictionary<string, object>> onError)
	{
		return Request("version_info", Form("version", version), callback, onError);
	}

	public IEnumerator GetHelpMaster(int type, Action<GetHelpMasterParam> callback)
	{
		return Request("help_master", Form("type", type), callback);
	}

	public IEnumerator Login(string guid, Action<UserParam> callback)
	{
		return Request("login", Form("guid", guid), callback);
	}

	/// <summary>
	/// 新規登録: サーバーが返した Guid を保存する
	/// </summary>
	public IEnumerator Register(string name, Action<UserData> callback)
	{
		// The data is written to disk before memory is updated and the callback runs.
		return Request("register", Form("name", name), (UserData res) =>
		{
			SaveData("UserData", ref res);
			userData = res;
			callback(res);
		});
	}

	public IEnumerator GetItems(Action<GetItemsResponseParam> callback)
	{
		return Request("items", Form("guid", Guid), callback);
	}

	/// <summary>
	/// 受け取った時刻を各イベントに持たせ、残り時間をそこから数える
	/// </summary>
	public IEnumerator GetEventQuests(Action<GetEventQuestsResponseParam> callback)
	{
		return Request("event_quests", Form("guid", Guid), (GetEventQuestsResponseParam res) =>
		{
			foreach (EventQuestParam e in res.events)
			{
				e.get_time = DateTime.Now;
			}
			callback(res);
		});
	}

	public IEnumerator GetQuests(Action<GetQuestsResponseParam> callback)
	{
		return Request("quests", Form("guid", Guid), callback);
	}

	/// <summary>
	/// 指定した関係のユーザーだけを返す
	/// </summary>
	public IEnumerator GetFriends(FriendStatus[] statuses, Action<GetFriendsResponseParam> callback)
	{
		return Request("friends", Form("guid", Guid), (GetFriendsResponseParam res) =>
		{
			// The array is replaced before the callback runs, so the caller sees only the
			// requested statuses; an empty statuses array leaves no friends.
			res.friends = res.friends.Where(f => statuses.Contains(f.status)).ToArray();
			callback(res);
		});
	}

	public IEnumerator GetCharacters(string id, string token, Action<GetCharactersResponseParam> callback)
	{
		return Request("characters", Form("id", id, "token", token), callback);
	}

	public IEnumerator GetMaterials(string id, string token, Action<MaterialPageParam> callback)
	{
		return Request("materials", Form("id", id, "token", token), callback);
	}

	public IEnumerator GetMaps(Action<GetMapsResponseParam> callback)
	{
		return Request("maps", Form("guid", Guid), callback);
	}

	public IEnumerator GetRooms(Action<GetRoomsResponseParam> callback)
	{
		return Request("rooms", Form("guid", Guid), callback);
	}

	public IEnumerator RecoverStamina(Action<RecoverStaminaResponseParam> callback)
	{
		return Request("recover_stamina", Form("guid", Guid), callback);
	}

	public IEnumerator BuyItem(int itemId, Action<UserItemParam> callback)
	{
		return Request("buy_item", Form("guid", Guid, "item_id", itemId), callback);
	}

	public IEnumerator StartQuest(int questId, Action<StartQuestResponseParam> callback)
	{
		return Request("start_quest", Form("guid", Guid, "quest_id", questId), callback);
	}

	public IEnumerator EndQuest(int gameId, int coin, int geniePoint, int commonDrop, int rareDrop, bool isCleared, int[] missions, Action<EndGameResponseParam> callback)
	{
		// Keys and values alternate for Form. Missions are joined with commas, so {1, 3} is sent
		// as 1,3, and cleared is sent as True or False.
		object[] fields = { "guid", Guid, "game_id", gameId, "coin", coin, "genie_point", geniePoint, "common_drop", commonDrop,
			"rare_drop", rareDrop, "cleared", isCleared, "missions", string.Join(",", missions) };
		// Skip(2) leaves the guid key and value out of the log line.
		Debug.Log("end_quest " + string.Join(" ", fields.Skip(2)));
		return Request("end_quest", Form(fields), callback);
	}

	#endregion

	/// <summary>
	/// ドレスコード: type 1 は parameter の装備をどこかに着けていること
	/// </summary>
	public static bool CheckDresscode(int type, int parameter, params int[] equipIds)
	{
		// Any type other than 1 always passes. Type 1 passes only when parameter is among
		// equipIds: (1, 5, 3, 5) is true, and (1, 5) with no ids is false.
		return type != 1 || equipIds.Contains(parameter);
	}
}
