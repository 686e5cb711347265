/// <summary>
/// マスタ1つ: json の md5 と、{"data":[...]} の json 文字列
/// </summary>
public class MasterParam
{
	public string hash;
	public string json;
}
