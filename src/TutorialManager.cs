using UnityEngine;

/// <summary>
/// チュートリアルの進行
/// 進行中のチュートリアルの画面名を PlayerPrefs に持つ (無ければ進行中でない)
/// チュートリアル本体は別のパートにある
/// </summary>
public static class TutorialManager
{
	private const string KEY = "TutorialScene";

	public static bool IsTutorial;

	public static void Initialize()
	{
		IsTutorial = PlayerPrefs.HasKey(KEY);
	}

	/// <summary>
	/// チュートリアルの次の画面へ
	/// </summary>
	public static void NextScene()
	{
		UIManager.NextScene(PlayerPrefs.GetString(KEY));
	}

	public static void Reset()
	{
		PlayerPrefs.DeleteKey(KEY);
		IsTutorial = false;
	}
}
