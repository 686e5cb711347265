using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class DungeonChallengeMenuTests : GameTest
{
	static void OpenFor(int quest, string room = "")
	{
		Login();
		DungeonChallengeMenu.InitMenu(quest, quest, room);
		Open("DungeonChallengeMenu");
	}
	static StringBuilder sb = new StringBuilder();
	static void Dump(string title) { sb.AppendLine("=== " + title); foreach (var r in Engine.Roots) P(r.transform, 0); File.WriteAllText("/tmp/h5dump.txt", sb.ToString()); }
	static void P(Transform t, int d)
	{
		if (!t.gameObject.activeSelf) return;
		var s = new string(' ', d * 2) + t.name;
		var l = t.GetComponent<UILabel>(); if (l != null) s += " \"" + l.text + "\"";
		var sp = t.GetComponent<UISprite>(); if (sp != null && sp.spriteName != null) s += " [" + sp.spriteName + "]";
		var tx = t.GetComponent<UITexture>(); if (tx != null) s += " tex " + (tx.mainTexture ? tx.mainTexture.name : "none") + " a" + tx.alpha;
		if (t.localScale != Vector3.one) s += " scale " + t.localScale;
		if (t.localEulerAngles != Vector3.zero) s += " rot " + t.localEulerAngles;
		if (t.localPosition != Vector3.zero) s += " pos " + t.localPosition;
		sb.AppendLine(s);
		foreach (Transform c in t) P(c, d + 1);
	}

	[Fact]
	public void Explore()
	{
		OpenFor(1102);
		Dump("open");
		Tap("RightArrow"); Engine.Run(0.5f); Tap("RightArrow"); Engine.Run(0.5f);
		sb.AppendLine("after R R: " + Label("Screen/DungeonChallengeMenu/Status/Level"));
		Drag("EquipPanel", -300, 0); Engine.Run(0.5f);
		sb.AppendLine("after drag: " + Label("Screen/DungeonChallengeMenu/Status/Level"));
		Tap("ViewModeButton"); Engine.Run(0.5f);
		Drag("Model", 108, 0);
		Dump("view");
		Tap("StatusModeButton"); Engine.Run(0.5f);
		Tap("ExpTurbo"); Dump("exp"); Tap("ExpTurbo");
		UICamera.Press(Find("DevilIcon2"), true); Engine.Step(); UICamera.Press(Find("DevilIcon2"), false); Engine.Run(1);
		Dump("short");
		UICamera.Press(Find("DevilIcon1"), true); Engine.Run(0.5f); UICamera.Press(Find("DevilIcon1"), false); Engine.Step();
		Dump("long");
		Tap("Close");
		Tap("RareItemButton"); Dump("rare"); Tap("Close");
		Tap("CharaListButton"); Dump("list"); Tap("RANATE"); Engine.Step(); Dump("ranate");
		Tap("StartButton"); for (int i = 0; i < 100; i++) { Engine.Step(); if (i % 10 == 0) Dump("start " + i); }
		sb.AppendLine("GM " + GameManager.QuestID + " " + GameManager.PlayerActor + " " + GameManager.IsMulti + " [" + GameManager.Room + "] " + GameManager.CurrentGameData?.game_id);
		Console.Out.Flush();
		File.AppendAllText("/tmp/h5dump.txt", Out.ToString());
	}
}
