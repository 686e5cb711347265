/*
 * Exercises the three tabs of EventListMenu: limited events, events in session and friends' rooms.
 * It checks their countdowns, the rows each tab lists, when a tab is rebuilt, and where each row
 * leads. Tabs sit in a grid centred by UICenterOnChild and change on a tap or a drag. Barrier
 * reads the TabBarrier that blocks tab changes while a list settles. Static reads a private static
 * by reflection, and the treasure map tests share it.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class EventListMenuTests : GameTest
{
	static void Start() { Login(); Open("EventListMenu"); }
	static Transform Rows { get { return Find("EventScroll").transform.Find("Container"); } }
	static bool Barrier { get { return Find("Screen/EventListMenu/TabBarrier").activeSelf; } }
	static string Shown { get { return Find("Screen").transform.GetChild(0).name; } }
	static string Centred { get { return Find<UICenterOnChild>("Grid").centeredObject.name; } }
	internal static object Static<T>(string field) { return typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }

	[Fact]
	public void EventsCountDownAndRowsOpenTheirQuestOrTheFriendsRoom()
	{
		Start();
		Assert.Equal("LimitedEvent", Centred);
		Assert.Equal("EventBanner_quest_spring", Find<UITexture>("Banner").mainTexture.name);
		Assert.Equal("08日01:00:00", Label("Time"));
		Tap("InSession");
		Engine.Run(1);
		Assert.Equal("火曜の森", Label("DailyTitle"));
		Assert.Equal("quest_event_part02", Find<UISprite>("DayBadge").spriteName);
		Assert.Equal("work_material_flower", Find<UISprite>("Material").spriteName);
		Assert.Equal("02:00:00", Label("Time"));
		// The countdown only shows a change after a second of wall-clock time, so the timer
		// follows real time rather than engine steps.
		Thread.Sleep(1000);
		Engine.Step();
		Assert.StartsWith("01:59:5", Label("Time"));
		Tap("Event");
		Assert.Equal("DungeonDifficultyMenu", Shown);
		// The event row passes the event with id 1 to DungeonDifficultyMenu through a private
		// static.
		Assert.Equal(1, ((EventQuestParam)Static<DungeonDifficultyMenu>("eventQuestParam")).id);

		Open("EventListMenu");
		Tap("Friend");
		Engine.Run(1);
		Assert.Equal(new[] { "ミナト", "火曜の森", "-8" }, new[] { Label("Name"), Label("Title"), Label("Stamina") });
		Tap("FriendRoom");
		Assert.Equal("DungeonChallengeMenu", Shown);
		// The friend row skips the difficulty screen and hands its quest and room straight to
		// DungeonChallengeMenu.
		Assert.Equal(new object[] { 3101, 3101, "room-e5" }, new[] { "DungeonID", "QuestID", "Room" }.Select(Static<DungeonChallengeMenu>));

		Open("EventListMenu");
		Tap("Back");
		Assert.Equal("QuestTopMenu", Shown);
		Open("EventListMenu");
		Tap("MainStoryButton");
		Assert.Equal("DungeonMenu", Shown);
		Engine.Run(1);
		// The lookup stands as the check that DungeonMenu has built chapter 1.
		Find("Chapter1");
	}

	[Fact]
	public void EachTabListsItsOwnRowsOnceWhetherTappedOrDragged()
	{
		Start();
		Assert.Equal(1, Rows.childCount);
		Assert.True(Rows.GetChild(0).Find("Limited").gameObject.activeSelf);
		// Dragging the grid 600 units to the right centres InSession, which lists seven rows, none
		// of them limited.
		Drag("LimitedEvent", 600, 0);
		Engine.Run(1);
		Assert.Equal("InSession", Centred);
		Assert.Equal(7, Rows.childCount);
		Assert.DoesNotContain(Rows.Cast<Transform>(), r => r.Find("Limited").gameObject.activeSelf);
		var rows = Rows;
		// Tapping the tab that is already centred keeps the same Container, so the list is not
		// rebuilt.
		Tap("InSession");
		Assert.Same(rows, Rows);

		// friends in a room on a listed quest only: not ハルト (quest 9001), ユイ (no room), Oliver (a request)
		Drag("InSession", -300, 0);
		Engine.Run(1);
		Assert.Equal(new[] { "ミナト", "カエデ" }, Rows.Cast<Transform>().Select(r => r.Find("FriendRoom/Name").GetComponent<UILabel>().text));
		Assert.Equal("quest_event_part11", Rows.GetChild(1).Find("FriendRoom/LimitedBadge").GetComponent<UISprite>().spriteName);
		// tabNumBer is 1 while the friend tab is shown.
		Assert.Equal(1, EventListMenu.tabNumBer);
		rows = Rows;
		Tap("FriendButton");
		Assert.Same(rows, Rows);
		// the in-session button rebuilds while Friend stays centred, so its list comes out empty
		Tap("InSessionButton");
		Assert.Equal(0, EventListMenu.tabNumBer);
		Assert.NotSame(rows, Rows);
		Assert.Equal(0, Rows.childCount);

		// the next visit starts from the tab it opens on, not from the tab last shown
		Open("EventListMenu");
		Tap("Friend");
		Engine.Run(1);
		Assert.Equal(2, Rows.childCount);
	}

	[Fact]
	public void AMissingBannerHidesTheRowAndNoEventsReleaseTheTabAfterASecond()
	{
		string server = CopyGameServer();
		string events = Path.Combine(server, "event_quests");
		// Renaming the banner key leaves the event without its banner, so the row hides its
		// Limited part.
		File.WriteAllText(events, File.ReadAllText(events).Replace("\"spring\"", "\"autumn\""));
		Start();
		Assert.False(Rows.GetChild(0).Find("Limited").gameObject.activeSelf);

		// With no events the list is empty, and the barrier raised by a tab change holds for just
		// over a second.
		File.WriteAllText(events, "{\"events\": []}");
		Open("EventListMenu");
		Assert.Equal("InSession", Centred);
		Engine.Run(1);	// the timer of the list built on opening runs out first
		Tap("LimitedEvent");
		Assert.True(Barrier);
		Engine.Run(1);
		Assert.True(Barrier);
		Engine.Run(0.2f);
		Assert.False(Barrier);

		// a type 8 event among the first six, or none at all: the other tab is still released
		string given = File.ReadAllText(Path.Combine(Root, "stubs", "GameServer", "event_quests"));
		// Changing the first type 6 event to type 8 leaves the in-session tab with six rows
		// instead of seven.
		File.WriteAllText(events, given.Replace("\"type\": 6,", "\"type\": 8,"));
		Open("EventListMenu");
		Tap("InSession");
		Engine.Run(1.5f);
		Assert.Equal(6, Rows.childCount);
		Assert.False(Barrier);
		// Here the type 8 entries of the stub data become type 1, leaving no limited events at
		// all, and the barrier still releases.
		File.WriteAllText(events, given.Replace("\"type\": 8,", "\"type\": 1,"));
		Open("EventListMenu");
		Tap("LimitedEvent");
		Engine.Run(1.5f);
		Assert.False(Barrier);
	}
}
