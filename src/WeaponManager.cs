/*
 * Loads weapon models as inactive children of this manager, one copy of the Resources prefab
 * Weapon per id, and returns them by id through Create. Load expects ids made of Weapon followed
 * by a number; the number decides whether the Left part is kept, and every part left gets an empty
 * child named with the id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 武器モデルの管理
/// 読み込んだモデルは自分の子 (非アクティブ、名前は武器ID) として持つ
/// </summary>
public class WeaponManager : LoadingManager<WeaponManager>
{
	public bool Initialized;

	private void Awake()
	{
		// 武器の一覧はこのパートには無いので、作られたときから使える
		Initialized = true;
	}

	/// <summary>
	/// 武器モデルを読み込む (モデルは置き物: Right と Left の部品だけ)
	/// </summary>
	public void Load(List<string> weaponIds)
	{
		GameObject prefab = Resources.Load<GameObject>("Weapon");
		foreach (string id in weaponIds)
		{
			GameObject model = (GameObject)Instantiate(prefab);
			model.name = id;
			model.SetActive(false);
			model.transform.parent = transform;

			// 格闘 (00043〜00064, 10019〜10024) と弓 (00087〜00108, 10025〜10030) は両手、ほかは右手だけ
			int no = int.Parse(id.Substring("Weapon".Length));
			// Example: Weapon00050 gives 50, so Left stays; Weapon00010 gives 10, so Left is
			// destroyed. An id that is not Weapon followed by digits makes int.Parse throw.
			if (!(no >= 43 && no <= 64 || no >= 87 && no <= 108 || no >= 10019 && no <= 10030))
			{
				Destroy(model.transform.FindChild("Left").gameObject);
			}
			// Unity defers Destroy to the end of the frame, so this loop still visits Left and
			// adds the id child to it as well.
			foreach (Transform part in model.transform)
			{
				new GameObject(id).transform.parent = part;
			}
		}
	}

	/// <summary>
	/// 読み込んだ武器モデルを返す
	/// </summary>
	public GameObject Create(string weaponId)
	{
		// The loaded object itself is returned, not a copy; FindChild searches only direct
		// children, so an id never loaded gives null.
		Transform model = transform.FindChild(weaponId);
		return model != null ? model.gameObject : null;
	}
}
