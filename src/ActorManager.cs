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
		return null;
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
