/// <summary>
/// イベント1つ: type 1〜6 は曜日・デイリー、7 は期間限定、8 はバナー付き
/// get_time はサーバーからでなく、受け取った時刻を端末で入れる
/// </summary>
public class EventQuestParam
{
	public int id;
	public string name;
	public int type;
	public int quest_genre;
	public string banner;
	public int end_time_second;
	public EventQuestDataParam[] quests;
	public System.DateTime? get_time;
}
