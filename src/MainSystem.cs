/// <summary>
/// 接続先などの定数
/// </summary>
public class MainSystem
{
	/// <summary>
	/// APIBase.Request puts this in front of every API path; ASSET_URL plays the same role for
	/// bundle names.
	/// </summary>
	public const string API_URL = "http://api.example/";
	public const string ASSET_URL = "http://assets.example/android/";
	public const string OFFICIAL_SITE_URL = "http://official.example/";
}
