/// <summary>
/// マスタの json の中身
/// </summary>
public class MasterData<T>
{
	public T[] data;
}
