/*
 * Drives the AssetBundleTest prefab through its on-screen buttons and reads back the controls it
 * lays out. Start instantiates the prefab and steps once so the GUI exists. Each test clicks a
 * bundle button, runs a second, then inspects GUILayout.Controls, where log labels sit below the
 * two buttons with the newest entry first.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class AssetBundleTestTests : GameTest
{
	static void Start()
	{
		Object.Instantiate(Resources.Load<GameObject>("AssetBundleTest"));
		Engine.Step();
	}

	[Fact]
	public void LoadingABundleLogsItsStartAndSuccessNewestFirst()
	{
		Start();
		GUILayout.Click("Recipe");
		Engine.Run(1);
		Assert.Equal(new[] { "[Button] Recipe", "[Button] CommonAssetsHolder",
			"[Label] 【成功】http://assets.example/android/Recipe.abard", "[Label] 【ロード開始】Recipe" }, GUILayout.Controls);
	}

	[Fact]
	public void AnEmptyBundleFailsAndAMissingOneIsADownloadError()
	{
		string assets = Path.Combine(DataPath, "assets");
		Directory.CreateDirectory(assets);
		// A zero-byte Recipe.abard makes that load report failure rather than a download error.
		File.WriteAllBytes(Path.Combine(assets, "Recipe.abard"), new byte[0]);
		Redirect(Path.Combine(Root, "stubs", "GameServer"), assets);
		Start();
		GUILayout.Click("Recipe");
		Engine.Run(1);
		GUILayout.Click("CommonAssetsHolder");
		Engine.Run(1);
		// Index 2 is the newest entry, from the CommonAssetsHolder click; index 4 is the older
		// Recipe result, which sits just above its own start line.
		Assert.Equal("[Label] 【失敗】http://assets.example/android/Recipe.abard", GUILayout.Controls[4]);
		Assert.StartsWith("[Label] WWWダウンロードにエラーがありました:Couldn't open file", GUILayout.Controls[2]);
	}
}
