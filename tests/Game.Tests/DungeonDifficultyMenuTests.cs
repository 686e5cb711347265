/*
 * Fills DungeonDifficultyMenu from event or map-genre data fetched from the stub server. It checks
 * the quest rows, mission icons and popup, and the hand-over to DungeonChallengeMenu. Each test
 * logs in and passes one record from a server reply to a static setter. Opening the menu then
 * builds it from that record. Rows skips the template row, and Touch clicks through UICamera and
 * steps a frame so the click takes effect.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DungeonDifficultyMenuTests : GameTest
{
	/// <summary>
	/// Turns a callback-style request coroutine into a direct call. It starts the coroutine through
	/// ModelManager with a callback that stores the reply, and returns only once that reply is
	/// non-null.
	/// </summary>
	static T Fetch<T>(Func<Action<T>, IEnumerator> request) where T : class
	{
		T reply = null;
		ModelManager.SetCoroutine(request(r => reply = r));
		RunUntil(() => reply != null);
		return reply;
	}

	/// <summary>The built rows, top first (the template stays first in the list).</summary>
	static Transform[] Rows() { return Find("List").transform.Cast<Transform>().Skip(1).ToArray(); }

	static string Text(Transform row, string path) { return row.Find(path).GetComponent<UILabel>().text; }
	static string Sprite(Transform row, string path) { return row.Find(path).GetComponent<UISprite>().spriteName; }

	static void Touch(Transform t)
	{
		// Click reports whether the object took the touch, so an inactive or unclickable target
		// fails here.
		Assert.True(UICamera.Click(t.gameObject));
		Engine.Step();
	}

	[Fact]
	public void AnEventShowsOneRowPerQuestItsMissionsAndOpensTheChallenge()
	{
		Login();
		DungeonDifficultyMenu.GetEventData(Fetch<GetEventQuestsResponseParam>(ModelManager.MenuDataModel.GetEventQuests).events[0]);
		Open("DungeonDifficultyMenu");
		Assert.Equal("火曜の森", Label("Title"));
		// The countdown starts at two hours and may already have ticked once by the time it is
		// read.
		Assert.Matches(@"^(02:00:00|01:59:\d\d)$", Label("TimerLabel"));
		Assert.Equal("quest_icon_map01", Find<UISprite>("Icon").spriteName);
		var rows = Rows();
		Assert.Equal(2, rows.Length);
		// built from the last quest, so 3102 sits on top and 3101 290 below
		Assert.Equal(new[] { 0f, -290f }, rows.Select(r => r.localPosition.y));
		Assert.Equal(new[] { "火曜の森 上級", "火曜の森 初級" }, rows.Select(r => Text(r, "Title")));
		Assert.Equal(new[] { "-35", "-8" }, rows.Select(r => Text(r, "Stamina")));
		Assert.Equal(new[] { "quest_bg1_2", "quest_bg1_1" }, rows.Select(r => Sprite(r, "Location")));
		var row = rows[1];
		Assert.Equal("最深部の敵撃破", Text(row, "ClearCondition"));
		Assert.False(row.Find("Other").gameObject.activeSelf);
		// A cleared mission shows clear01 and an open one clear02, and only mission 1 lights its
		// star.
		Assert.Equal(new[] { "action_result_clear01", "action_result_clear02", "action_result_clear02" }, new[] { "Mission1", "Mission2", "Mission3" }.Select(m => Sprite(row, m)));
		Assert.Equal(new[] { true, false, false }, new[] { "Mission1", "Mission2", "Mission3" }.Select(m => row.Find(m + "/Star").gameObject.activeSelf));
		// one icon per party character (1, 2, 3, 5), the spare slots hidden
		Assert.Equal(new[] { "chara_icon1", "chara_icon2", "chara_icon3", "chara_icon5" },
			Enumerable.Range(1, 6).Select(i => row.Find("Chara" + i)).Where(c => c.gameObject.activeSelf).Select(c => c.GetComponent<UISprite>().spriteName));

		// The mission popup opens as an overlay, and Close removes it, leaving Overlay with no
		// children.
		Touch(row.Find("MissionButton"));
		var popup = Find("MissionPopUpMenu").transform;
		Assert.Equal(new[] { "魔神のスキル\n2種類以上使った", "壷を5個以上\n壊した", "敵を全滅させた" }, new[] { "Mission1", "Mission2", "Mission3" }.Select(m => Text(popup, m)));
		Assert.Equal(new[] { true, false, false }, new[] { "Mission1", "Mission2", "Mission3" }.Select(m => popup.Find(m + "/Clear").gameObject.activeSelf));
		Touch(popup.Find("Close"));
		Assert.Equal(0, UIManager.Instance.transform.Find("Overlay").childCount);

		// Touching the row replaces this screen with DungeonChallengeMenu. That menu receives
		// dungeon and quest 3101 and an empty room string through private statics, which are read
		// here by reflection.
		Touch(row);
		Engine.Run(0.5f);
		Assert.NotNull(UIManager.Instance.transform.Find("Screen/DungeonChallengeMenu"));
		Assert.Null(UIManager.Instance.transform.Find("Screen/DungeonDifficultyMenu"));
		Func<string, object> state = name => typeof(DungeonChallengeMenu).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Assert.Equal(new object[] { 3101, 3101, "" }, new[] { "DungeonID", "QuestID", "Room" }.Select(state));
	}

	[Fact]
	public void AMapGenreShowsItsMapsWithCountsAndAQuestWithoutMasterLeavesNoRow()
	{
		Login();
		DungeonDifficultyMenu.GetMapGenreData(Fetch<GetMapsResponseParam>(ModelManager.MenuDataModel.GetMaps).map_info[1]);
		Open("DungeonDifficultyMenu");
		Assert.Equal("砂漠の地図", Label("Title"));
		Assert.Equal("quest_icon_map03", Find<UISprite>("Icon").spriteName);
		// A map genre has no time limit, so the Timer object stays hidden.
		Assert.False(Find("Screen/DungeonDifficultyMenu/Timer").activeSelf);
		var rows = Rows();
		Assert.Equal(new[] { "砂漠の宝物庫の地図", "砂の遺跡の地図" }, rows.Select(r => Text(r, "Title")));
		// Map rows show how many of each map the player holds, under Other, which event rows keep
		// hidden.
		Assert.Equal(new[] { "所持数 3", "所持数 1" }, rows.Select(r => Text(r, "Other/Count")));
		// a map has one mission, in the middle
		Assert.Equal(new[] { false, true, false }, new[] { "Mission1", "Mission2", "Mission3" }.Select(m => rows[0].Find(m).gameObject.activeSelf));
		Assert.Equal("action_result_clear02", Sprite(rows[0], "Mission2"));
		Touch(rows[0].Find("MissionButton"));
		var popup = Find("MissionPopUpMenu").transform;
		Assert.Equal("初回クリア", Text(popup, "Mission2"));
		Assert.False(popup.Find("Mission1").gameObject.activeSelf || popup.Find("Mission2/Clear").gameObject.activeSelf);

		// from home: the event is looked up by id; quest 3899 has no dungeon master
		DungeonDifficultyMenu.SetEventDataFromHome(8);
		Open("DungeonDifficultyMenu");
		Assert.Equal("春の大祭", Label("Title"));
		// Eight days plus 0 or 1 hours, which allows for a tick before the read.
		Assert.Matches(@"^08日0[01]:\d\d:\d\d$", Label("TimerLabel"));
		// The quest without a master still gets a row object, but it stays inactive and still
		// takes a slot in the list.
		Assert.Equal(new[] { false, true }, Rows().Select(r => r.gameObject.activeSelf));
		Assert.Equal("春の大祭", Text(Rows()[1], "Title"));
		Assert.Equal(-1, DungeonDifficultyMenu.homeEventID);
	}
}
