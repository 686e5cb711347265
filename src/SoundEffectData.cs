/// <summary>
/// 攻撃データ: DelayTime 秒後に効果音を鳴らす (SE は SeNo の名前)
/// </summary>
[System.Serializable]
public class SoundEffectData
{
	public float DelayTime;
	public string SE;
}
