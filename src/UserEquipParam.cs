/// <summary>
/// 装備
/// </summary>
public class UserEquipParam
{
	public int equip_id;
}
