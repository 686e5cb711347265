/*
 * Tests that drive the dungeon challenge screen the way a player would, through the GameTest
 * helpers: log in, set the quest (and optional room) with InitMenu, open the screen, then tap,
 * drag or press objects and read labels by path. The first test pages through the characters,
 * switches view and status mode, toggles and buys boost items, opens the spirit and other popups,
 * and starts a quest until GameMain holds the chosen quest, actor and room. The second test covers
 * start failures; each returns a popup text and leaves the screen taking input again. InitMenu
 * always comes before Open.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DungeonChallengeMenuTests : GameTest
{
	/// <summary>
	/// Screen objects are found under this prefix; popups live under "Overlay/", so their paths are
	/// passed whole.
	/// </summary>
	const string M = "Screen/DungeonChallengeMenu/";

	/// <summary>As the event, difficulty and treasure map screens do: InitMenu, then the screen.</summary>
	static void OpenFor(int quest, string room = "")
	{
		// Both leading arguments receive the same quest id, so callers of this helper cannot set
		// them apart.
		DungeonChallengeMenu.InitMenu(quest, quest, room);
		Open("DungeonChallengeMenu");
	}

	static GameObject Get(string path) { return Find(M + path); }

	/// <summary>
	/// The four labels come back in a fixed order, so a check compares one array such as {"LV: 12",
	/// "420", "35", "400"}.
	/// </summary>
	static string[] Status() { return new[] { "Level", "HP", "Defense", "NextExp" }.Select(n => Label(M + "Status/" + n)).ToArray(); }

	/// <summary>Stars, level and weapon sprite of a spirit icon.</summary>
	static string Spirit(int i)
	{
		Transform icon = Get("Status/DevilIcon" + i).transform, rarity = icon.Find("Rarity");
		// Only active children of Rarity count, so five active ones give the leading "5" in "5 8
		// action_skill_sword".
		int stars = Enumerable.Range(0, rarity.childCount).Count(c => rarity.GetChild(c).gameObject.activeSelf);
		return stars + " " + icon.Find("Level/Num").GetComponent<UILabel>().text + " " + icon.Find("Weapon/Mark").GetComponent<UISprite>().spriteName;
	}

	static bool Shown(string path)
	{
		// Unlike Find, a missing path gives false instead of throwing, and activeInHierarchy makes
		// a child of a hidden parent count as hidden; the first root holding the path decides.
		foreach (var root in Engine.Roots) { var t = root.transform.Find(path); if (t != null) return t.gameObject.activeInHierarchy; }
		return false;
	}

	[Fact]
	public void PagesItemsSpiritsAndTheStartThatOpensTheGame()
	{
		Login();
		DungeonChallengeMenu.InitMenu(1203, 1203);
		DungeonChallengeMenu.SetUseCharacter(1203);   // not cleared, only Lily and Ranate allowed
		Open("DungeonChallengeMenu");
		Assert.Equal(2, Get("EquipPanel/Pages").transform.childCount);
		Assert.Equal("ラネット", Label(M + "EquipPanel/Pages/Content(Clone)/Name"));
		DungeonChallengeMenu.InitMenu(1203, 1203);
		DungeonChallengeMenu.GetPrevData(new[] { 1, 4, 3 });   // character 4 is not owned: no page
		Open("DungeonChallengeMenu");
		Assert.Equal(2, Get("EquipPanel/Pages").transform.childCount);
		Assert.Equal("ラネット", Label(M + "EquipPanel/Pages/Content(Clone)/Name"));

		OpenFor(201, "room-a1");
		Assert.Equal(4, Get("EquipPanel/Pages").transform.childCount);
		Assert.Equal(new[] { "LV: 12", "420", "35", "400" }, Status());
		Assert.Equal(new[] { "5 8 action_skill_sword", "3 5 action_skill_arrow", "1 3 action_skill_hammer" }, new[] { Spirit(1), Spirit(2), Spirit(3) });
		Assert.Equal("攻撃力 120", Label(M + "EquipPanel/Pages/Content/Majin1"));
		Assert.Equal("material_fur_4", Get("RareItemButton/RareMaterial1").GetComponent<UISprite>().spriteName);

		// arrows and a flick change the page and wrap at both ends
		Tap(M + "Arrows/LeftArrow"); Engine.Run(0.3f);
		// Left from the first page wraps to the last one, LV 9, which has no third spirit icon.
		Assert.Equal(new[] { "LV: 9", "380", "30", "300" }, Status());
		Assert.False(Shown(M + "Status/DevilIcon3"));
		Tap(M + "Arrows/RightArrow"); Engine.Run(0.3f);
		Tap(M + "Arrows/RightArrow"); Engine.Run(0.3f);
		// Right from the last page wraps to LV 12, and a second right reaches LV 5.
		Assert.Equal("LV: 5", Status()[0]);
		Drag(M + "EquipPanel", -300, 0); Engine.Run(0.3f);
		// A drag of -300 goes back one page, from LV 5 to LV 12.
		Assert.Equal("LV: 12", Status()[0]);

		// view mode enlarges the model, a drag turns it, status mode brings both back
		Transform adjuster = Get("EquipPanel/Pages/Content/ModelAdjuster").transform, model = adjuster.Find("LILY");
		Tap(M + "ViewModeButton"); Engine.Run(0.3f);
		Assert.Equal(new Vector3(0.7f, 0.7f, 0.7f), adjuster.localScale);
		Drag(M + "Model", 108, 0);
		// The model rests at 180 degrees; a drag of 108 brings it to 144, checked to one decimal.
		Assert.Equal(144f, model.localEulerAngles.y, 1);
		Tap(M + "StatusModeButton"); Engine.Run(0.3f);
		Assert.Equal(new Vector3(0.25f, 0.25f, 0.25f), adjuster.localScale);
		// Status mode restores both the 0.25 scale and the 180 degree angle.
		Assert.Equal(180f, model.localEulerAngles.y, 1);

		// boost items toggle; at zero the shop sells one and switches it on
		Tap(M + "Items/ExpTurbo");
		Assert.True(Shown(M + "Items/ExpTurbo/Check"));
		Tap(M + "Items/ExpTurbo");
		Assert.False(Shown(M + "Items/ExpTurbo/Check"));
		Tap(M + "Items/GenieTurbo");
		Tap("Overlay/PopUpSelectMenu/YesButton"); Engine.Run(0.3f);
		Assert.Equal("1", Label(M + "Items/GenieTurbo/Num"));
		Assert.True(Shown(M + "Items/GenieTurbo/Check"));
		// ExpTurbo was switched off again, so only GenieTurbo's id, 2, is selected.
		Assert.Equal(new[] { 2 }, DungeonChallengeMenu.getItemID());

		// a long press on a spirit opens its details, a short tap does not
		UICamera.Press(Get("Status/DevilIcon2"), true); Engine.Step(); UICamera.Press(Get("Status/DevilIcon2"), false); Engine.Run(0.5f);
		// A press held for one frame and then released is too short to open the details.
		Assert.False(Shown("Overlay/GenieDetailsMenu"));
		// Holding for 0.4 seconds is long enough, and the details are already shown at release.
		UICamera.Press(Get("Status/DevilIcon1"), true); Engine.Run(0.4f); UICamera.Press(Get("Status/DevilIcon1"), false);
		Assert.Equal(new[] { "★★★★★", "Lv.8", "攻撃力 120", "SWORD" }, new[] { "Rarity", "Level", "Attack", "Weapon" }.Select(n => Label("Overlay/GenieDetailsMenu/" + n)));

		Tap(M + "RareItemButton");
		Assert.Equal("FUR ★4 所持 0", Label("Overlay/RareItemPopUpMenu/Row1"));
		Tap(M + "CharaListButton");
		Assert.Equal("▶ リリー Lv.12", Label("Overlay/CharacterListMenu/List/Row_LILY"));
		Tap("Overlay/CharacterListMenu/List/Row_RANATE");
		// Choosing a row switches the page to that character, here LV 7.
		Assert.Equal("LV: 7", Status()[0]);

		// start: the room is joined, the selection voice plays, the screen fades, then the game
		Tap(M + "StartButton");
		// RunUntil steps frames for up to 10 seconds and then fails with "timed out".
		RunUntil(() => Shown("Overlay/UISystemChangeMask"));
		Assert.Contains("Sound: Voice/ranatSelect_", Out.ToString());
		RunUntil(() => Shown("Screen/GameMain") && GameManager.CurrentGameData != null);
		// Both room fields hold the room given to OpenFor, and the game id comes from the stub
		// server's reply.
		Assert.Equal(new object[] { 201, ActorName.RANATE, true, "room-a1", "room-a1", 5001 },
			new object[] { GameManager.QuestID, GameManager.PlayerActor, GameManager.IsMulti, GameManager.Room, GameManager.ConnectiongRoomName, GameManager.CurrentGameData.game_id });
	}

	/// <summary>Taps start and returns the popup text; the screen takes input again.</summary>
	static string StartFails(string popup)
	{
		Tap(M + "StartButton"); Engine.Run(0.3f);
		Assert.False(Get("TapBarrier").activeSelf);
		Assert.False(Shown("ConnectingMask"));
		return Label(popup);
	}

	[Fact]
	public void StartChecksStaminaDressCodeAndRoom()
	{
		// A private copy is needed because this test rewrites the login reply later.
		string server = CopyGameServer();
		Login();
		OpenFor(1301);
		// StartsWith is used because the popup text goes on past the required stamina.
		Assert.StartsWith("[1e0a00]スタミナの最大値が足りません\n必要なスタミナ: 55", StartFails("Overlay/PopUpMenu/Text"));
		Tap("Overlay/PopUpMenu/Button");
		Assert.False(Shown("Overlay/PopUpMenu"));

		OpenFor(3201);   // only Lily wears the dress
		Tap(M + "Arrows/LeftArrow"); Engine.Run(0.3f);
		Assert.Equal("クエストに挑戦する\n条件を満たしていません", StartFails("Overlay/PopUpMenu/Text"));

		OpenFor(3101, "room-e5");
		Assert.Equal("乱入できませんでした", StartFails("Overlay/PopUpMenu/Text"));

		OpenFor(3102);   // 35 stamina of 30: refill for 10 of 15 stones
		Assert.Equal("魔光石 15 → 5", StartFails("Overlay/PopUpSelectMenu/Stone"));
		Tap("Overlay/PopUpSelectMenu/YesButton");
		RunUntil(() => Shown("Screen/GameMain"));
		// The refill raised stamina from 30 to 50 and took 10 of the 15 stones, and the quest then
		// started.
		Assert.Equal(new[] { 50, 5, 3102 }, new[] { ModelManager.UserDataModel.stamina, ModelManager.UserDataModel.uParam.magic_stone, GameManager.QuestID });

		// With only 5 stones after the next Login, the same 10 stone refill cannot be paid.
		File.WriteAllText(Path.Combine(server, "login"), File.ReadAllText(Path.Combine(server, "login")).Replace("\"magic_stone\": 15", "\"magic_stone\": 5"));
		Login();
		OpenFor(3102);
		StartFails("Overlay/PopUpSelectMenu/Stone");
		Tap("Overlay/PopUpSelectMenu/YesButton");
		Assert.Equal("魔光石が足りません", Label("Overlay/PopUpSelectMenu/Text"));
		// The refused refill leaves stamina at 30 and stones at 5.
		Assert.Equal(new[] { 30, 5 }, new[] { ModelManager.UserDataModel.stamina, ModelManager.UserDataModel.uParam.magic_stone });
	}
}
