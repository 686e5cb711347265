using UnityEngine;

/// <summary>
/// アクターの管理
/// </summary>
public class ActorManager : LoadingManager<ActorManager>
{
	/// <summary>
	/// アクターを生成する
	/// </summary>
	public static LMD_Actor CreateActor(ActorName actorName, ActorType actorType, Transform parent, Vector3 position, Quaternion? rotation = null)
	{
		return null;
	}

	/// <summary>
	/// メニュー表示用のアクターを生成する
	/// </summary>
	public static ActorMenuPlayer CreateActorForMenu(ActorName actorName, Transform parent, Vector3? position, Quaternion? rotation)
	{
		GameObject obj = new GameObject("Actor_" + actorName);
		ActorMenuPlayer actor = obj.AddComponent<ActorMenuPlayer>();
		actor.PartsChange = obj.AddComponent<LMD_PartsChange>();
		obj.transform.SetParent(parent, false);
		obj.transform.localPosition = position ?? Vector3.zero;
		obj.transform.localRotation = rotation ?? Quaternion.identity;
		return actor;
	}

	/// <summary>
	/// アクターを事前に読み込む
	/// </summary>
	public static void LoadActor(ActorName actorName)
	{
	}

	/// <summary>
	/// LoadActor の読み込み中か
	/// </summary>
	public static bool IsLoading()
	{
		return false;
	}
}
