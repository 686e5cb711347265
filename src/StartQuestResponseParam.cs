/// <summary>
/// クエスト開始の結果
/// </summary>
public class StartQuestResponseParam
{
	public int game_id;
}
