/// <summary>
/// イベントのクエスト1つとミッション達成状況
/// </summary>
public class EventQuestDataParam
{
	public int id;
	/// <summary>
	/// Clear flags for the dungeon's three missions, shown by MissionPopUpMenu.
	/// </summary>
	public bool mission1;
	public bool mission2;
	public bool mission3;
}
