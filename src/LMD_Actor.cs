using UnityEngine;

/// <summary>
/// アクター (キャラクター、弾など)
/// </summary>
public class LMD_Actor : MonoBehaviour
{
	public LMD_Hit Hit;

	public LMD_Move Move;

	public Transform MyTransform { get { return transform; } }
}
