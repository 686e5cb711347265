/// <summary>
/// ログインしたユーザー
/// クエスト終了の返りでは、遊んだキャラクター(character)と達成ミッション(missions)を持つ
/// </summary>
public class UserParam
{
	public string id;
	public string token;
	public string invite_code;
	public int stamina;
	/// <summary>
	/// UserDataModel.setNewStaminaParam always overwrites stamina and writes max_stamina only for a
	/// non-negative maximum.
	/// </summary>
	public int max_stamina;
	public int magic_stone;
	public int character_id;
	public UserCharacterParam[] characters;
	public UserCharacterParam character;
	public int[] missions;
}
