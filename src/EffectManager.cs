/*
 * Creates an empty GameObject named after the effect number under the given parent at a local
 * position and rotation, then destroys it one second later from a coroutine on the manager
 * instance.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// エフェクトの管理
/// </summary>
public class EffectManager : LoadingManager<EffectManager>
{
	// エフェクトが消えるまでの秒数
	private const float EffectTime = 1f;

	/// <summary>
	/// エフェクトを生成する (parent が null ならワールドに置く)。エフェクトは置き物で、しばらくすると消える
	/// </summary>
	public static void Create(EffectNo effectNo, Transform parent, Vector3 position, Quaternion rotation)
	{
		Transform effect = new GameObject(effectNo.ToString()).transform;
		// With a null parent it sits at the scene root, where local values are world values.
		effect.SetParent(parent, false);
		effect.localPosition = position;
		effect.localRotation = rotation;
		Instance.StartCoroutine(Remove(effect.gameObject));
	}

	private static IEnumerator Remove(GameObject effect)
	{
		yield return new WaitForSeconds(EffectTime);
		Destroy(effect);
	}
}
