/// <summary>
/// 魔神テクスチャの読み込み管理
/// </summary>
public static class GenieTextureManager
{
	public enum LoadTextureType
	{
		Icon
	}

	/// <summary>
	/// 読み込んだテクスチャを解放する
	/// </summary>
	public static void UnLoadAsset()
	{
	}
}
