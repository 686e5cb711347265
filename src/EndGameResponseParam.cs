/// <summary>
/// クエスト終了の結果
/// </summary>
public class EndGameResponseParam
{
	/// <summary>
	/// LitJson maps these fields by name from the end_quest response, so they must keep the
	/// server's key names.
	/// </summary>
	public int quest_id;
	public UserParam user;
	public int[] achievements;
	public bool init_cleared;
	public MstDungeonDropItem[] maps;
	public MstDungeonDropItem[] materials;
	public UserQuestParam[] open_quests;
	public UserScenarioParam[] open_scenarios;
	public int[] open_characters;
	public int story_clear_reward;
	public int chapter_clear_reward;
}
