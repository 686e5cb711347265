using UnityEngine;

/// <summary>
/// 画面切り替え用のフェードマスク
/// </summary>
public class UISystemChangeMask : MonoBehaviour
{
	public static bool IsFadeEnd;

	public static void MaskOnStart()
	{
	}
}
