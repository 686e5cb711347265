/// <summary>
/// 攻撃データ: DelayTime 秒後に MoveDirection の向きへ Strength で動かす
/// </summary>
[System.Serializable]
public class MoveData
{
	public float DelayTime;
	public ForceType MoveDirection;
	public float Strength;
}
