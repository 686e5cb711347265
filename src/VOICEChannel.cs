/// <summary>
/// ボイスのチャンネル
/// </summary>
public class VOICEChannel
{
	public enum VoiceCategory
	{
		ATTACK_START
	}
}
