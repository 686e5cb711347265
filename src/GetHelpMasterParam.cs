/// <summary>
/// ヘルプ(規約)マスタ
/// </summary>
public class GetHelpMasterParam
{
	public MstHelp[] help_data;
}
