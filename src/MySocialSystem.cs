/// <summary>
/// 端末の共有機能
/// </summary>
public static class MySocialSystem
{
	/// <summary>
	/// メーラーを開く
	/// </summary>
	public static void e_Mail(string to, string subject, string body)
	{
	}
}
