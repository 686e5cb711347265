/// <summary>
/// Public fields pairing a user's clear flag and three mission flags for a quest with its dungeon
/// id, text, chapter numbering and a character_limit array.
/// </summary>
public class UserQuestParam
{
	//*userの固有情報*/
	public string user_id;
	//*クエストの固有データ*/
	public int quest_id;
	
	public bool clear_flag;

	public bool mission1;
	
	public bool mission2;
	
	public bool mission3;
	
	//*クエスト基礎情報*/

	public int dungeon_id;
	
	public int conditional;
			
	public string title;
	
	public string description;
	
	public int chapter;
	
	public int section;
	
	public int subsection;
	
	public int[] character_limit;
}
