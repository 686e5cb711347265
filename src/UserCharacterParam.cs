/// <summary>
/// Holds one user's character as public fields with no behaviour: owner and character ids, level,
/// exp, hp and defense integers, three UserMajinParam slots, six UserEquipParam slots, a name, a
/// description, a gender and two further exp integers.
/// </summary>
public class UserCharacterParam
{
	/*userの固有情報*/
	public string user_id;

	/*キャラクター基礎データ*/
	public int character_id;

	/*キャラクター情報関連*/
	public int level;

	public int exp;

	public int hp;

	public int defense;

	/*憑依獣*/
	public UserMajinParam majin1;
	
	public UserMajinParam majin2;
	
	public UserMajinParam majin3;

	/*装備*/
	public UserEquipParam head_equip;
	
	public UserEquipParam face_equip;
	
	public UserEquipParam top_equip;
	
	public UserEquipParam bottom_equip;
	
	public UserEquipParam waist_equip;
	
	public UserEquipParam back_equip;
	
	public string name;
	
	public string description;
	
	public GenderType gender;
	
	public int current_level_exp;
	
	public int next_level_exp;
}
