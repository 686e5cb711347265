/// <summary>
/// 攻撃データ: DelayTime 秒後にモーション Name を再生
/// </summary>
[System.Serializable]
public class MotionData
{
	public float DelayTime;
	public string Name;
}
