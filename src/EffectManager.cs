using UnityEngine;

/// <summary>
/// エフェクトの管理
/// </summary>
public class EffectManager : LoadingManager<EffectManager>
{
	/// <summary>
	/// エフェクトを生成する
	/// </summary>
	public static void Create(EffectNo effectNo, Transform parent, Vector3 position, Quaternion rotation)
	{
	}
}
