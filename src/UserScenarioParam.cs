/// <summary>
/// 開放されたシナリオ (サブストーリーは chapter 0)
/// </summary>
public class UserScenarioParam
{
	public int scenario_id;
	public int chapter;
}
