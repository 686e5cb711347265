using System.Collections;
using UnityEngine;

/// <summary>
/// アクターの攻撃判定
/// </summary>
public class LMD_Hit : MonoBehaviour
{
	/// <summary>
	/// 攻撃データで判定を始める: 判定は攻撃の続く間 (LifeTime) あり、そのあと弾ごと消える
	/// </summary>
	public void Do(LMD_Actor owner, AttackData attackData, HitData hitData)
	{
		StartCoroutine(End(attackData.LifeTime));
	}

	private IEnumerator End(float lifeTime)
	{
		yield return new WaitForSeconds(lifeTime);
		Destroy(gameObject);
	}
}
