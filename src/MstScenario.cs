/// <summary>
/// シナリオマスタ
/// </summary>
public class MstScenario
{
	public int id;
	public int chapter;
	public int section;
}
