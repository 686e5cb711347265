/// <summary>
/// サブストーリー(chapter 0 のクエストかシナリオ)の開放状態
/// </summary>
public class SubStoryOpenData
{
	public int quest_id;
	public int scenario_id;
	public bool effect_flag = false;
	public bool new_flag = false;
}
