/// <summary>
/// チュートリアルの進行
/// </summary>
public static class TutorialManager
{
	public static bool IsTutorial;

	public static void Initialize()
	{
	}

	/// <summary>
	/// チュートリアルの次の画面へ
	/// </summary>
	public static void NextScene()
	{
	}

	public static void Reset()
	{
	}
}
