/*
 * Checks TreasuremapMenu, whose tabs list the player's own maps, open rooms and friends' rooms,
 * and where each row leads. The constructor logs in and opens the menu for every test, so each
 * test starts centred on MyMap. Tabs change by a tap or by dragging the grid. A tab that is
 * already shown keeps its row container, and Static from the event list tests reads what a row
 * hands on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TreasuremapMenuTests : GameTest
{
	public TreasuremapMenuTests()
	{
		Login();
		Open("TreasuremapMenu");
	}

	static Transform Rows { get { return Find("MapScroll").transform.Find("Container"); } }
	static string[] Texts(string label) { return Rows.Cast<Transform>().Select(r => r.Find(label).GetComponent<UILabel>().text).ToArray(); }
	static string Shown { get { return Find("Screen").transform.GetChild(0).name; } }

	[Fact]
	public void MyMapsAndRoomsOpenTheirQuests()
	{
		Assert.Equal("MyMap", Find<UICenterOnChild>("Grid").centeredObject.name);
		Assert.Equal(new[] { "森の地図", "砂漠の地図" }, Texts("Name"));
		Assert.Equal(new[] { "×2", "×4" }, Texts("Count"));
		// Rows stack downward 160 units apart.
		Assert.Equal(new Vector3(0, -160, 0), Rows.GetChild(1).localPosition);
		Tap("TreasuremapListContent(Clone)");
		Assert.Equal("DungeonDifficultyMenu", Shown);
		// A MyMap row hands its map genre to DungeonDifficultyMenu, while a room row goes straight
		// to DungeonChallengeMenu with quest 201 and its room.
		Assert.Equal(1, ((MapGenreParam)EventListMenuTests.Static<DungeonDifficultyMenu>("mapGenreParam")).map_genre);

		Open("TreasuremapMenu");
		Tap("Open");
		Engine.Run(1);
		Assert.Equal(new[] { "古びた森の地図", "砂の遺跡の地図", "砂漠の宝物庫の地図", "火山洞窟の地図" }, Texts("Name"));
		Assert.Equal(new[] { "ミナト", "カエデ", "Oliver", "ソラ" }, Texts("Owner"));
		Tap("TreasuremapListContent(Clone)");
		Assert.Equal("DungeonChallengeMenu", Shown);
		Assert.Equal(new object[] { 201, 201, "room-a1" }, new[] { "DungeonID", "QuestID", "Room" }.Select(EventListMenuTests.Static<DungeonChallengeMenu>));

		// a new visit opens on MyMap, so Open, the tab last shown, is built again
		Open("TreasuremapMenu");
		Tap("Open");
		Engine.Run(1);
		Assert.Equal(4, Rows.childCount);
		Tap("Back");
		Assert.Equal("QuestTopMenu", Shown);
	}

	[Fact]
	public void FriendListsOnlyFriendsRoomsAndATabShownIsNotRebuilt()
	{
		Drag("MyMap", -300, 0);
		Engine.Run(1);
		// Friend lists only the rooms whose owners are friends, two of the four rooms listed under
		// Open.
		Assert.Equal(new[] { "ミナト", "カエデ" }, Texts("Owner"));
		var rows = Rows;
		Tap("Friend");
		Assert.Same(rows, Rows);
		Tap("Open");
		Engine.Run(1);
		Assert.Equal(4, Rows.childCount);
		Drag("Open", -300, 0);
		Engine.Run(1);
		Assert.Equal(new[] { "森の地図", "砂漠の地図" }, Texts("Name"));
		rows = Rows;
		Tap("MyMap");
		Assert.Same(rows, Rows);
	}
}
