using System.Collections;
using UnityEngine;

/// <summary>
/// アクターの体と装備パーツの組み立て
/// </summary>
public class LMD_PartsChange : MonoBehaviour
{
	private bool isChanging;

	/// <summary>
	/// 体を作る (次のフレームで組み上がる)
	/// </summary>
	public void CreateBody(ActorName actorName, bool isEquip)
	{
		isChanging = true;
		StartCoroutine(Build(actorName));
	}

	private IEnumerator Build(ActorName actorName)
	{
		yield return null;

		// アバターパーツは置き物なので、体も装備もひとつの Body にまとめる
		new GameObject("Body_" + actorName).transform.SetParent(transform, false);
		isChanging = false;
	}

	/// <summary>
	/// パーツ組み立て中か
	/// </summary>
	public bool IsChanging()
	{
		return isChanging;
	}
}
