using UnityEngine;

/// <summary>
/// レアドロップ一覧のポップアップ
/// </summary>
public class RareItemPopUpMenu : MonoBehaviour
{
	public void SetRareItemData(int dungeonId, UserMaterialParam[] materialParams, MapGenreParam[] mapParams)
	{
	}
}
