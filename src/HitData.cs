using UnityEngine;

/// <summary>
/// 攻撃データ: DelayTime 秒後に弾を BulletNum 個出す (遠距離は Direction 度ずつ扇状)
/// </summary>
[System.Serializable]
public class HitData
{
	public float DelayTime;
	public ActorName ActorName;
	public BulletType TypeOfBullet;
	public int BulletNum;
	public Vector3 Position;
	public Quaternion Rotation;
	public float Direction;
	public float Speed;
}
