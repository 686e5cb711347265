/*
 * Serializable data for one attack: a name, a lifetime, a fade start time, and five arrays of
 * motion, move, hit, effect and sound entries. The arrays are private and only reachable through
 * the Length properties and index getters, so callers loop from 0 to Length-1. A getter throws
 * IndexOutOfRangeException outside that range.
 */
using UnityEngine;

/// <summary>
/// 攻撃1つ分のデータ: モーション・移動・ヒット・エフェクト・効果音を時間差で出す
/// </summary>
[System.Serializable]
public class AttackData
{
	public string AttackName;
	public float LifeTime;
	public float FadeStartTime;

	/// <summary>
	/// Each list starts empty, so its Length is 0 rather than a null access when nothing is
	/// serialized.
	/// </summary>
	[SerializeField] private MotionData[] MotionDataList = new MotionData[0];
	[SerializeField] private MoveData[] MoveDataList = new MoveData[0];
	[SerializeField] private HitData[] HitDataList = new HitData[0];
	[SerializeField] private EffectData[] EffectDataList = new EffectData[0];
	[SerializeField] private SoundEffectData[] SoundEffectDataList = new SoundEffectData[0];

	public int MotionDataLength { get { return MotionDataList.Length; } }
	public int MoveDataLength { get { return MoveDataList.Length; } }
	public int HitDataLength { get { return HitDataList.Length; } }
	public int EffectDataLength { get { return EffectDataList.Length; } }
	public int SoundEffectDataLength { get { return SoundEffectDataList.Length; } }

	public MotionData GetMotionData(int i) { return MotionDataList[i]; }
	public MoveData GetMoveData(int i) { return MoveDataList[i]; }
	public HitData GetHitData(int i) { return HitDataList[i]; }
	public EffectData GetEffectData(int i) { return EffectDataList[i]; }
	public SoundEffectData GetSoundEffectData(int i) { return SoundEffectDataList[i]; }
}
