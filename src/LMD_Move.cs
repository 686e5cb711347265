using UnityEngine;

/// <summary>
/// アクターの移動
/// </summary>
public class LMD_Move : MonoBehaviour
{
	/// <summary>
	/// 指定の速さと向きで動かす (isLocal なら向きはアクターの向きから見たもの)
	/// </summary>
	public void Do(float speed, Vector3 direction, bool isLocal)
	{
		rigidbody.velocity = (isLocal ? transform.rotation * direction : direction) * speed;
	}
}
