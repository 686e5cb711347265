/*
 * Gives menu code the player model's parts-change component and shortcuts to its own GameObject
 * and Transform.
 */
using UnityEngine;

/// <summary>
/// メニュー表示用のアクター
/// </summary>
public class ActorMenuPlayer : MonoBehaviour
{
	public LMD_PartsChange PartsChange;

	public GameObject MyGameObject { get { return gameObject; } }

	public Transform MyTransform { get { return transform; } }
}
