using UnityEngine;

/// <summary>
/// 素材アイコン
/// </summary>
public class FactoryMaterialIcon : MonoBehaviour
{
	public void setIcon(MaterialType type, int rarity)
	{
	}
}
