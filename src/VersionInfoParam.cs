/// <summary>
/// Public fields for one version entry: integer id and status, name and parameter strings.
/// </summary>
public class VersionInfoParam
{
	public int id;
	public string name;
	public int status;
	public string parameter;
}
