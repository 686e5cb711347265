/// <summary>
/// ドロップ・プレゼントの種類
/// </summary>
public enum PresentType
{
	MATERIAL = 1,
	MAP = 2
}
