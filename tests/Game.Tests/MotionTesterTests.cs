/*
 * Runs the MotionTester scene, which plays weapon actions on a character from an IMGUI panel. It
 * checks the panel, the timed items an action fires (sounds, bullets, effects, pushes) and combo
 * chaining. Start names the instance so Find can reach it, then runs until the action buttons are
 * listed. Gui clicks a panel button and steps so the press is handled, and Click sends a mouse
 * press for combo input.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MotionTesterTests : GameTest
{
	/// <summary>Opens the scene as the Player does and runs until it has loaded.</summary>
	static void Start()
	{
		UnityEngine.Object.Instantiate(Resources.Load<GameObject>("MotionTester")).name = "MotionTester";
		RunUntil(() => GUILayout.Controls.Contains("[Button] HammerAttackA"));
	}

	static void Gui(string text) { GUILayout.Click(text); Engine.Step(); }

	static void Click() { Engine.PressMouse(true); Engine.PressMouse(false); Engine.Step(); }

	static Transform[] Arrows() { return Find("World").GetComponentsInChildren<Transform>().Where(t => t.name == "BULLET_ARROW").ToArray(); }

	/// <summary>
	/// Splitting on the whole text gives one more piece than the number of matches.
	/// </summary>
	int Count(string text) { return Out.ToString().Split(text).Length - 1; }

	[Fact]
	public void AWeaponsActionsPlayAloneOrChainInComboMode()
	{
		var log = new StringWriter();
		TextWriter stderr = Console.Error;
		// Console.Error is redirected so the missing-action message can be read, and it is
		// restored at the end.
		Console.SetError(log);
		Start();
		Assert.Equal(new[] { "[Grid] *単発モード | コンボモード", "[Button] ハンマー", "[Button] 剣", "[Button] 斧", "[Button] 格闘", "[Button] 弓", "[Button] 銃",
			"[Button] <", "[Label] Motion Speed:1.0", "[Button] >", "[Button] 初期位置へ戻す", "[Toggle off] ポーズ", "[Button] Weapon00001" }, GUILayout.Controls.Take(13));
		Assert.Equal("[Button] HammerSkillC2", GUILayout.Controls.Last());

		// 弓は両手に持ち、弓のアクションが並ぶ
		Gui("弓");
		// The lookups stand as the check that the bow is held in both hands.
		Find("RightHand/Right/Weapon00087");
		Find("LeftHand/Left/Weapon00087");
		Engine.Step();
		Assert.Equal("[Button] BowSkillC2", GUILayout.Controls.Last());

		// 3本の矢が扇に飛び、手に矢のエフェクト、射る音、体は下がる。再生中は名前だけ
		Gui("BowAttackB");
		Engine.Run(0.5f);
		Assert.Equal(new[] { "[Label] 再生中:BowAttackB" }, GUILayout.Controls);
		var x = Arrows().Select(t => t.position.x).OrderBy(v => v).ToArray();
		// The arrows fan out, one more than 0.1 left of centre, one on the centre line and one
		// more than 0.1 to the right.
		Assert.True(x.Length == 3 && x[0] < -0.1f && Math.Abs(x[1]) < 0.01f && x[2] > 0.1f);
		Assert.Equal(1, Count("Sound: SE/Shot"));
		Find("RightHand/Arrow");
		Assert.True(Find("MotionTester").transform.position.z < 0);
		Engine.Run(1);
		Assert.Empty(Arrows());

		// コンボ: クリックで A、予約した B が A の切り替わりで続き、データの無い C は無いと出る
		Gui("コンボモード");
		Click();
		Click();
		Engine.Run(0.9f);
		// The earlier shot plus one for A and one for the chained B gives three.
		Assert.Equal(3, Count("Sound: SE/Shot"));
		Click();
		Engine.Run(0.3f);
		Assert.Contains("存在しない攻撃です。:BowAttackC", log.ToString());
		Console.SetError(stderr);
	}

	[Fact]
	public void AnItemFiresOnlyAfterItsDelayAndNeverPastLifeTime()
	{
		// HammerAttackA: Swing 0.1 s, Hit and the bullet 0.3 s, LifeTime 0.8 s
		Start();
		Gui("HammerAttackA");
		Engine.Run(0.2f);
		Assert.Equal(1, Count("SE/Swing"));
		Assert.Equal(0, Count("SE/Hit"));
		Assert.Null(Find("MotionTester").transform.Find("BULLET_MELEE"));
		Engine.Run(0.2f);
		Assert.Equal(1, Count("SE/Hit"));
		Find("BULLET_MELEE");
		Engine.Run(1);

		var data = (AttackData[])typeof(MotionTester).GetField("AttackDataList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find<MotionTester>("MotionTester"));
		// A LifeTime of 0.2 s ends the action before Hit and the bullet at 0.3 s, so only the
		// swing sound plays again.
		data[0].LifeTime = 0.2f;
		Gui("HammerAttackA");
		Engine.Run(1);
		Assert.Equal(2, Count("SE/Swing"));
		Assert.Equal(1, Count("SE/Hit"));
		Assert.Null(Find("MotionTester").transform.Find("BULLET_MELEE"));
	}

	[Fact]
	public void AStopCancelsTheSpeedWhateverTheMass()
	{
		// HammerAttackB: a push at 0.2 s, then a stop at 0.5 s
		Start();
		var body = Find<Rigidbody>("MotionTester");
		// With a mass other than one, the stop must still leave the velocity exactly zero.
		body.mass = 2;
		Gui("HammerAttackB");
		Engine.Run(0.4f);
		Assert.True(body.velocity.magnitude > 0.5f);
		Engine.Run(0.2f);
		Assert.Equal(Vector3.zero, body.velocity);
	}
}
