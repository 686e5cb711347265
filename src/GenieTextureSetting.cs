/*
 * Puts the majin texture from GenieTextureManager onto the UITexture on the same GameObject.
 */
using UnityEngine;

/// <summary>
/// 魔神テクスチャを同じオブジェクトの UITexture に貼る
/// </summary>
public class GenieTextureSetting : MonoBehaviour
{
	public void SetGenieIconTexture(int majinId, GenieTextureManager.LoadTextureType type)
	{
		GetComponent<UITexture>().mainTexture = GenieTextureManager.GetTexture(majinId, type);
	}
}
