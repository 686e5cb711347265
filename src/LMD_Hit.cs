using UnityEngine;

/// <summary>
/// アクターの攻撃判定
/// </summary>
public class LMD_Hit : MonoBehaviour
{
	/// <summary>
	/// 攻撃データで判定を始める
	/// </summary>
	public void Do(LMD_Actor owner, AttackData attackData, HitData hitData)
	{
	}
}
