using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 武器モデルの管理
/// </summary>
public class WeaponManager : MonoBehaviour
{
	public static WeaponManager Instance;

	public bool Initialized;

	/// <summary>
	/// 武器モデルを読み込む
	/// </summary>
	public void Load(List<string> weaponIds)
	{
	}

	/// <summary>
	/// 読み込んだ武器モデルを返す
	/// </summary>
	public GameObject Create(string weaponId)
	{
		return null;
	}
}
