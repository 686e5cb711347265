/// <summary>
/// クエストの進行状況一覧
/// </summary>
public class GetQuestsResponseParam
{
	public UserQuestParam[] quests;
}
