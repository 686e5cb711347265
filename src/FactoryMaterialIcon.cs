/*
 * Builds the sprite name from the lowercased type name and the rarity; for example, rarity 3 gives
 * a name ending in _3.
 */
using UnityEngine;

/// <summary>
/// 素材アイコン: 種類とレア度でスプライトを選ぶ
/// </summary>
public class FactoryMaterialIcon : MonoBehaviour
{
	public void setIcon(MaterialType type, int rarity)
	{
		GetComponent<UISprite>().spriteName = "material_" + type.ToString().ToLower() + "_" + rarity;
	}
}
