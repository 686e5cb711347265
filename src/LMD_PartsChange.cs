using UnityEngine;

/// <summary>
/// アクターの体と装備パーツの組み立て
/// </summary>
public class LMD_PartsChange : MonoBehaviour
{
	/// <summary>
	/// 体を作る
	/// </summary>
	public void CreateBody(ActorName actorName, bool isEquip)
	{
	}

	/// <summary>
	/// パーツ組み立て中か
	/// </summary>
	public bool IsChanging()
	{
		return false;
	}
}
