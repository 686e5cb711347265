/*
 * Keeps a per-name cache of actor prefabs loaded from Resources and clones them under a parent
 * with a local position and rotation. LoadActor starts a coroutine that fills the cache a frame
 * later, and IsLoading stays true while any such load is pending. Callers must wait for IsLoading
 * to turn false before calling CreateActor, because its dictionary lookup throws
 * KeyNotFoundException for a name that was never loaded.
 */
using System.Collections;
using System.Collections.Generic;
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
		// The cast assumes that the cached asset for this name is a GameObject that carries an
		// LMD_Actor.
		LMD_Actor actor = ((GameObject)Instantiate(Instance.actors[actorName])).GetComponent<LMD_Actor>();
		actor.name = actorName.ToString();
		actor.MyTransform.SetParent(parent, false);
		actor.MyTransform.localPosition = position;
		actor.MyTransform.localRotation = rotation ?? Quaternion.identity;
		return actor;
	}

	/// <summary>
	/// メニュー表示用のアクターを生成する
	/// </summary>
	public static ActorMenuPlayer CreateActorForMenu(ActorName actorName, Transform parent, Vector3? position, Quaternion? rotation)
	{
		// This always clones the MENU_PLAYER prefab, whatever actorName is. actorName only names
		// the clone, and MENU_PLAYER must already have been loaded.
		ActorMenuPlayer actor = ((GameObject)Instantiate(Instance.actors[ActorName.MENU_PLAYER])).GetComponent<ActorMenuPlayer>();
		actor.name = actorName.ToString();
		actor.MyTransform.SetParent(parent, false);
		actor.MyTransform.localPosition = position ?? Vector3.zero;
		actor.MyTransform.localRotation = rotation ?? Quaternion.identity;
		return actor;
	}

	/// <summary>
	/// アクターを事前に読み込む
	/// </summary>
	public static void LoadActor(ActorName actorName)
	{
		Instance.StartCoroutine(Instance.ReadActor(actorName));
	}

	/// <summary>
	/// LoadActor の読み込み中か
	/// </summary>
	public static bool IsLoading()
	{
		return Instance.loadingCount > 0;
	}

	// 読み込んだアクターの元 (弾はどれも Resources/Bullet、ほかはアクター名のビュー)
	private Dictionary<ActorName, GameObject> actors = new Dictionary<ActorName, GameObject>();
	private int loadingCount;

	private IEnumerator ReadActor(ActorName actorName)
	{
		// StartCoroutine runs this far at once, so IsLoading is already true when LoadActor
		// returns.
		loadingCount++;
		yield return null;
		// Every name containing BULLET shares the single Bullet resource; any other name loads the
		// resource spelled exactly like the enum value. A resource that is not found is stored as
		// null.
		actors[actorName] = Resources.Load<GameObject>(actorName.ToString().Contains("BULLET") ? "Bullet" : actorName.ToString());
		loadingCount--;
	}
}
