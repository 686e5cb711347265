/// <summary>
/// 素材の種類
/// </summary>
public enum MaterialType
{
	FLOWER,
	STONE,
	CLOTH,
	FUR,
	METAL
}
