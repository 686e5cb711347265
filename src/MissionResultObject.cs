using UnityEngine;

/// <summary>
/// リザルトのミッション 1 行
/// </summary>
public class MissionResultObject : MonoBehaviour
{
	public void SetData(EndGameResponseParam endParam, int achievement)
	{
	}

	public void SetDataForFirstClear()
	{
	}

	public void SetDataFirstClearForMap()
	{
	}
}
