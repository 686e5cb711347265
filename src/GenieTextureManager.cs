/*
 * Loads majin textures from Resources at Genie/<type>/<id> and caches them by that path until
 * UnLoadAsset clears the cache.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 魔神テクスチャの読み込み管理
/// </summary>
public static class GenieTextureManager
{
	public enum LoadTextureType
	{
		Icon
	}

	private static Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

	/// <summary>
	/// 魔神のテクスチャ。一度読んだものは解放するまで使い回す
	/// </summary>
	public static Texture GetTexture(int majinId, LoadTextureType type)
	{
		string path = "Genie/" + type + "/" + majinId;
		Texture texture;
		if (!textures.TryGetValue(path, out texture))
		{
			// A texture that is not found is cached as null, so it is not looked up again until
			// the cache is cleared.
			texture = textures[path] = Resources.Load<Texture>(path);
		}
		return texture;
	}

	/// <summary>
	/// 読み込んだテクスチャを解放する
	/// </summary>
	public static void UnLoadAsset()
	{
		// This only drops the cached references.
		textures.Clear();
	}
}
