using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh engine and its own saved-data folder, and reads the game's server and the
/// asset server from stubs/ as ./play does. What the game prints (sounds, addresses) is kept in Out, its Debug log in Log.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected static readonly string Root = FindRoot();
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
	protected readonly StringWriter Out = new StringWriter(), Log = new StringWriter();
	private readonly TextWriter stdout = Console.Out, stderr = Console.Error;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		Redirect(Path.Combine(Root, "stubs", "GameServer"), Path.Combine(Root, "stubs", "AssetServer"));
		Engine.Reset();
		Engine.ThrowErrors = true;
		Console.SetOut(Out);
		Console.SetError(Log);
	}

	public void Dispose()
	{
		Engine.Reset();
		Console.SetOut(stdout);
		Console.SetError(stderr);
		if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
	}

	static string FindRoot()
	{
		var dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(dir.FullName, "Game.sln"))) dir = dir.Parent;
		return dir.FullName;
	}

	/// <summary>Points the game's server and the asset server at these folders.</summary>
	protected static void Redirect(string gameServer, string assetServer)
	{
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "http://api.example/=file://" + gameServer + "/;http://assets.example/android/=file://" + assetServer + "/");
	}

	/// <summary>A copy of stubs/GameServer that a test may change.</summary>
	protected string CopyGameServer()
	{
		string copy = Path.Combine(DataPath, "GameServer");
		Directory.CreateDirectory(copy);
		foreach (var file in Directory.GetFiles(Path.Combine(Root, "stubs", "GameServer"))) File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
		Redirect(copy, Path.Combine(Root, "stubs", "AssetServer"));
		return copy;
	}

	/// <summary>A live object by its path from a root, or by its name.</summary>
	protected static GameObject Find(string path)
	{
		foreach (var root in Engine.Roots)
		{
			var t = root.name == path ? root.transform : root.transform.Find(path);
			if (t != null) return t.gameObject;
		}
		foreach (var root in Engine.Roots)
		{
			foreach (var t in root.GetComponentsInChildren<Transform>()) if (t.name == path && t.gameObject.activeInHierarchy) return t.gameObject;
		}
		throw new Exception("no object " + path);
	}

	protected static T Find<T>(string path) where T : Component { return Find(path).GetComponent<T>(); }

	/// <summary>Steps frames until the condition holds, at most the given seconds.</summary>
	protected static void RunUntil(Func<bool> condition, float seconds = 10)
	{
		for (int i = 0; i < seconds / Time.deltaTime && !condition(); i++) Engine.Step();
		Assert.True(condition(), "timed out");
	}

	/// <summary>Opens a screen through UIManager, as the Player's open command does, and runs a second.</summary>
	protected static void Open(string scene)
	{
		UIManager.NextScene(scene);
		Engine.Run(1);
	}

	/// <summary>A touch on the object (also a mouse click), then one frame.</summary>
	protected static void Tap(string path)
	{
		Engine.PressMouse(true);
		Engine.PressMouse(false);
		Assert.True(UICamera.Click(Find(path)), path + " is not hit");
		Engine.Step();
	}

	/// <summary>Press, drag by the offset and release, a frame each, as the Player's drag command does.</summary>
	protected static void Drag(string path, float dx, float dy)
	{
		var go = Find(path);
		Engine.PressMouse(true); UICamera.Press(go, true); Engine.Step();
		Engine.MoveMouse(new Vector2(dx, dy)); UICamera.Drag(go, new Vector2(dx, dy)); Engine.Step();
		Engine.PressMouse(false); UICamera.Press(go, false); Engine.Step();
	}

	protected static string Label(string path) { return Find<UILabel>(path).text; }

	/// <summary>Logs in and loads the masters through the same own calls that BootMenu makes.</summary>
	protected static void Login()
	{
		bool done = false;
		ModelManager.SetCoroutine(LoginRoutine(() => done = true));
		RunUntil(() => done);
	}

	static IEnumerator LoginRoutine(Action done)
	{
		yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.Login(MenuDataModel.Instance.Guid, res => ModelManager.UserDataModel.uParam = res));
		yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetItems(res => ModelManager.UserDataModel.setItemList(res.items)));
		yield return BootMenu.getMaster(done);
	}
}
