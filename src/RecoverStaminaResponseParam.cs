/// <summary>
/// スタミナ回復の結果
/// </summary>
public class RecoverStaminaResponseParam
{
	public int stamina;
	public int magic_stone;
}
