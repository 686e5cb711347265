// The start: Unity's part for the game's code. Opens a scene, then reads commands, one a line:
// wait <seconds>, tap|press|release <object>, drag <object> <dx> <dy>, type <object> <text>, key <KeyCode>, gui <text>,
// open <Scene>, show [object], quit. An object is named by its name or its path; Name#2 is the
// second visible object of that name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		if (args.Length != 1) { Console.Error.WriteLine("usage: ./play <Scene>"); return 2; }
		Console.OutputEncoding = Encoding.UTF8;
		if (!Open(args[0])) return 1;
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			string arg = w.Length > 1 ? w[1] : "";
			if (w[0] == "quit") break;
			try { Run(w[0], arg); }
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
		}
		return 0;
	}

	/// <summary>A view whose root is a UIBase menu opens through UIManager; any other is instantiated.</summary>
	static bool Open(string scene)
	{
		var prefab = Resources.Load<GameObject>(scene);
		if (prefab == null) { Console.Error.WriteLine("no view Resources/" + scene + ".json"); return false; }
		if (prefab.GetComponent<UIBase>() != null) UIManager.NextScene(scene);
		else ((GameObject)UnityEngine.Object.Instantiate(prefab)).name = scene;
		return true;
	}

	static void Run(string command, string arg)
	{
		switch (command)
		{
			// the clock moves on as on a device, so countdowns that read DateTime.Now go down too
			case "wait": float s = float.Parse(arg, CultureInfo.InvariantCulture); System.Threading.Thread.Sleep((int)(s * 1000)); Engine.Run(s); return;
			case "tap":
				var target = Find(arg);
				Engine.PressMouse(true);
				Engine.PressMouse(false);
				if (!UICamera.Click(target)) Console.WriteLine("! " + arg + " is not hit");
				break;
			case "press": Engine.PressMouse(true); UICamera.Press(Find(arg), true); break;
			case "release": Engine.PressMouse(false); UICamera.Press(Find(arg), false); break;
			case "drag":
				string[] a = arg.Split(' ');
				var go = Find(a[0]);
				var delta = new Vector2(float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture));
				Engine.PressMouse(true); UICamera.Press(go, true); Engine.Step();
				Engine.MoveMouse(delta); UICamera.Drag(go, delta); Engine.Step();
				Engine.PressMouse(false); UICamera.Press(go, false);
				break;
			case "type": string[] field = arg.Split(' ', 2); Find(field[0]).GetComponent<UIInput>().value = field.Length > 1 ? field[1] : ""; break;
			case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
			case "gui": GUILayout.Click(arg); break;
			case "open": UIManager.NextScene(arg); break;
			case "show": Show(arg); return;
			default: Console.WriteLine("! unknown command"); return;
		}
		Engine.Step();
	}

	/// <summary>By name or path; "Name#2" is the second visible object of that name.</summary>
	static GameObject Find(string name)
	{
		int n, i = name.LastIndexOf('#');
		if (i > 0 && int.TryParse(name.Substring(i + 1), out n)) name = name.Substring(0, i); else n = 1;
		var found = Engine.Roots.SelectMany(r => Matches(r.transform, name)).Skip(n - 1).FirstOrDefault();
		if (found == null) throw new Exception("no object " + name);
		return found.gameObject;
	}

	static IEnumerable<Transform> Matches(Transform root, string name)
	{
		var path = root.name == name ? root : name.Contains("/") ? root.Find(name) : null;
		if (path != null) yield return path;
		foreach (var t in root.gameObject.GetComponentsInChildren<Transform>())
		{
			if (t != root && t.name == name && t.gameObject.activeInHierarchy && t.lossyScale != Vector3.zero) yield return t;
		}
	}

	static void Show(string name)
	{
		foreach (var root in name == "" ? Engine.Roots : new[] { Find(name) }) Print(root.transform, 0);
		if (name != "") { var t = Find(name).transform; Console.WriteLine("  at " + t.position + " rot " + t.eulerAngles + " scale " + t.localScale); }
		foreach (var control in GUILayout.Controls) Console.WriteLine("  " + control);
	}

	/// <summary>The active objects with what a player would see of them.</summary>
	static void Print(Transform t, int depth)
	{
		if (!t.gameObject.activeSelf || t.localScale == Vector3.zero) return;
		var s = new StringBuilder(new string(' ', depth * 2) + t.name);
		var label = t.GetComponent<UILabel>();
		if (label != null) s.Append(" \"" + label.text.Replace("\n", "\\n") + "\"");
		var sprite = t.GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) s.Append(" [" + sprite.spriteName + "]");
		if (sprite != null && sprite.fillAmount < 1) s.Append(" fill " + sprite.fillAmount.ToString("0.##"));
		var texture = t.GetComponent<UITexture>();
		if (texture != null) s.Append(" texture " + (texture.mainTexture != null ? texture.mainTexture.name : "none"));
		var rect = t.GetComponent<UIRect>();
		var fade = t.GetComponent<TweenAlpha>();
		float alpha = rect != null ? rect.alpha : fade != null ? fade.value : 1;
		if (alpha < 0.995f) s.Append(" alpha " + alpha.ToString("0.##"));
		if (t.GetComponent<TweenPosition>() != null) s.Append(" pos " + t.localPosition);
		if (t.GetComponent<Rigidbody>() != null) s.Append(" pos " + t.position);
		if (t.GetComponent<TweenScale>() != null || t.localScale != Vector3.one) s.Append(" scale " + t.localScale);
		if (t.GetComponent<TweenRotation>() != null || t.localEulerAngles != Vector3.zero) s.Append(" rot " + t.localEulerAngles);
		Console.WriteLine(s);
		foreach (Transform c in t) Print(c, depth + 1);
	}
}
