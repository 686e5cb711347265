using UnityEngine;

/// <summary>
/// 魔神テクスチャを貼る
/// </summary>
public class GenieTextureSetting : MonoBehaviour
{
	public void SetGenieIconTexture(int majinId, GenieTextureManager.LoadTextureType type)
	{
	}
}
