using UnityEngine;

/// <summary>
/// 攻撃データ: DelayTime 秒後にエフェクトを出す (Effect は EffectNo の名前、Rotation はオイラー角)
/// </summary>
[System.Serializable]
public class EffectData
{
	public float DelayTime;
	public string Effect;
	public EffectParent Parent;
	public Vector3 Position;
	public Vector3 Rotation;
}
