/// <summary>
/// ヘルプマスタ
/// </summary>
public class MstHelp
{
	public int version;
}
