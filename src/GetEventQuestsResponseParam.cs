/// <summary>
/// 開催中のイベント一覧
/// </summary>
public class GetEventQuestsResponseParam
{
	public EventQuestParam[] events;
}
