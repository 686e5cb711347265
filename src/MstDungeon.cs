/// <summary>
/// ダンジョンマスタ
/// type: 1 ストーリー、2 宝の地図、3 イベント、4 サブストーリー
/// </summary>
public class MstDungeon
{
	public int id;
	public string name;
	public int type;
	public int map_theme;
	public int need_stamina;
	public int recommended_level;
	public int clear_condition;
	public int dresscode_type;
	public int dresscode_parameter;
	public int mission_type1;
	public int mission_type2;
	public int mission_type3;
	public int mission_parameter1;
	public int mission_parameter2;
	public int mission_parameter3;
	/// <summary>
	/// rare_drops is read by RareItemPopUpMenu, one label row per entry by index; name is shown by
	/// TreasuremapListContent for room rows.
	/// </summary>
	public MstDungeonDropItem[] normal_drops;
	public MstDungeonDropItem[] rare_drops;
}
