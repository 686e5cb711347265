/// <summary>
/// 端末に保存するユーザーデータ (登録の返りでもある)
/// </summary>
public class UserData
{
	public string guid;
}
