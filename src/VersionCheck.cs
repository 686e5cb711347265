/// <summary>
/// アプリのバージョン表記
/// </summary>
public class VersionCheck
{
	public static string GetAppVersion()
	{
		return "Ver 1.0.14";
	}
}
