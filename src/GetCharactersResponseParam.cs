/// <summary>
/// キャラクター一覧
/// </summary>
public class GetCharactersResponseParam
{
	public UserCharacterParam[] characters;
}
