/// <summary>
/// キャラクターに憑依させた魔神 (type は武器の種類 0〜5)
/// </summary>
public class UserMajinParam
{
	public int majin_id;
	public int level;
	public int attack;
	public int type;
}
