/*
 * Callers poll the static IsFadeEnd after MaskOnStart; the mask is added beside any overlays
 * already shown, starts fully transparent and reaches full alpha through an NGUI TweenAlpha whose
 * finish callback sets the flag. The overlay is created at once, so the sprite and tween exist
 * before MaskOnStart returns.
 */
using UnityEngine;

/// <summary>
/// 画面切り替え用のフェードマスク
/// </summary>
public class UISystemChangeMask : MonoBehaviour
{
	public static bool IsFadeEnd;

	/// <summary>
	/// 黒いマスクを Overlay に出して 0.3 秒で暗くする。暗くなりきったら IsFadeEnd
	/// </summary>
	public static void MaskOnStart()
	{
		IsFadeEnd = false;
		UIManager.LoadOverlay("UISystemChangeMask", "Overlay", delegate(GameObject obj)
		{
			UISprite mask = obj.AddComponent<UISprite>();
			mask.color = new Color(0f, 0f, 0f, 0f);
			TweenAlpha.Begin(obj, 0.3f, 1f).SetOnFinished(delegate
			{
				IsFadeEnd = true;
			});
		}, true);
	}
}
