using UnityEngine;

/// <summary>
/// 魔神の詳細
/// </summary>
public class GenieDetailsMenu : MonoBehaviour
{
	public void GetDungeonObject(GameObject dungeonObject)
	{
	}

	public void GetGenieDataForMajinParam(UserMajinParam majinParam)
	{
	}
}
