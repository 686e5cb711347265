/*
 * Checks ResultMenu after a battle on quest 1202: the end_quest request it sends, its four pages
 * (growth, missions, maps, co-op), and the section DungeonListMenu opens on afterwards. EndBattle
 * logs in, writes the GameManager statics as the battle leaves them and opens the menu. The
 * request is read from Console.Error, which the constructor redirects into log. NextSection is
 * also called directly with chosen quests and scenarios.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultMenuTests : GameTest, IDisposable
{
	const string M = "Screen/ResultMenu/";
	readonly TextWriter stderr = Console.Error;
	readonly StringWriter log = new StringWriter();

	public ResultMenuTests() { Console.SetError(log); }
	/// <summary>
	/// The explicit implementation puts the error writer back and then calls the base Dispose.
	/// </summary>
	void IDisposable.Dispose() { Console.SetError(stderr); Dispose(); }

	/// <summary>Logs in and sets GameManager as the battle leaves it for quest 1202, then opens the result.</summary>
	static void EndBattle(bool cleared, bool coop)
	{
		Login();
		GameManager.QuestID = 1202;
		GameManager.IsCleared = cleared;
		GameManager.CurrentGameData = new StartQuestResponseParam { game_id = 77 };
		GameManager.CoinNum = 120; GameManager.GeniePoint = 30; GameManager.CommonDropNum = 2; GameManager.RareDropNum = 1;
		GameManager.ClearedMisson = new[] { 1, 3 };
		// One partner id makes the co-op page appear.
		GameManager.CoopPlayerParamDic = coop ? new Dictionary<string, UserParam> { { "u2002", new UserParam() } } : new Dictionary<string, UserParam>();
		Open("ResultMenu");
	}

	static string[] Rows(string list) { return Find(M + list).GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray(); }

	[Fact]
	public void AClearedCoopQuestShowsGrowthMissionsMapsAndCoopThenOpensTheNextSection()
	{
		EndBattle(true, true);
		Assert.Contains("end_quest game_id 77 coin 120 genie_point 30 common_drop 2 rare_drop 1 cleared True missions 1,3", log.ToString());
		Assert.Equal("Lv12 → Lv13", Label(M + "First/Level"));
		Assert.Equal("獲得経験値 500", Label(M + "First/Exp"));
		Assert.True(Find(M + "First/LevelUp").activeSelf);
		Assert.Equal("次へ", Label(M + "First/Next/Label"));

		Tap(M + "First/Next");
		Engine.Run(2);
		// Missions 1 and 3, the ones set in ClearedMisson, are listed as achieved, along with the
		// first clear.
		Assert.Equal(new[] { "ミッション1 達成", "ミッション3 達成", "初回クリア" }, Rows("Second/List"));
		Assert.Equal("action_result_clear01", Find<UISprite>(M + "Second/Mission3/Icon").spriteName);
		Assert.Equal("いっぺんに\n4体同時に倒した", Label(M + "Second/Mission2"));

		Tap(M + "Second/Next");
		// The title hides on the maps page and shows again on the co-op page.
		Assert.False(Find(M + "Title").activeSelf);
		Assert.Equal("[0050aa]2[-][000000]個の地図を手に入れました![-]", Label(M + "Thired/GetMap"));
		Assert.Equal(new[] { "火山洞窟の地図", "古びた森の地図" }, Rows("Thired/List"));
		Engine.Run(2);
		Assert.Equal("次へ", Label(M + "Thired/Next/Label"));

		Tap(M + "Thired/Next");
		Assert.True(Find(M + "Fourth").activeSelf && Find(M + "Title").activeSelf);
		Assert.Equal(4, FriendTopMenu.NowFriendNum);

		Tap(M + "Fourth/Next");
		Engine.Run(1);
		Find("Screen/DungeonListMenu");
		// Clearing 1202, section 2-2, moves the list on to 2-3. The reply also flags a sub story
		// and character 4 for the popups and updates the level and magic stones in the user model.
		Assert.Equal((2, 3), (DungeonListMenu.chapterNum, DungeonListMenu.sectionNum));
		Assert.True(StoryClearPopUp.isOpenSubStory && StoryClearPopUp.isOpenCharacter);
		Assert.Equal(new[] { 4 }, StoryClearPopUp.openCharacters);
		Assert.Equal(13, ModelManager.UserDataModel.uParam.characters[0].level);
		Assert.Equal(18, ModelManager.UserDataModel.uParam.magic_stone);
	}

	[Fact]
	public void AFailedQuestSendsNoRewardsAndOpensThePlayedSectionAtOnce()
	{
		string server = CopyGameServer();
		File.WriteAllText(Path.Combine(server, "end_quest"), "{\"quest_id\":1202,\"user\":{\"magic_stone\":15,\"character\":{\"character_id\":1,\"level\":12,\"exp\":2400}},"
			+ "\"achievements\":[],\"init_cleared\":false,\"maps\":[],\"materials\":[],\"open_quests\":[],\"open_scenarios\":[]}");
		EndBattle(false, true);
		// A failure sends zeros and an empty mission list. It then opens the played section 2-2 at
		// once, with no sound effect.
		Assert.Contains("end_quest game_id 77 coin 0 genie_point 0 common_drop 0 rare_drop 0 cleared False missions " + Environment.NewLine, log.ToString());
		Find("Screen/DungeonListMenu");
		Assert.Equal((2, 2), (DungeonListMenu.chapterNum, DungeonListMenu.sectionNum));
		Assert.DoesNotContain("SE/", Out.ToString());

		// an empty reply leaves the same way
		File.WriteAllText(Path.Combine(server, "end_quest"), "");
		Open("ResultMenu");
		Assert.Equal("DungeonListMenu", Find("Screen").transform.GetChild(0).name);
	}

	/// <summary>
	/// Wraps NextSection by turning ids into quest and scenario params and returning the two out
	/// values as a tuple.
	/// </summary>
	static (int, int) Next(int chapter, int section, int[] quests, params int[] scenarios)
	{
		int c, s;
		ResultMenu.NextSection(chapter, section, quests.Select(id => new UserQuestParam { quest_id = id }).ToArray(),
			scenarios.Select(id => new UserScenarioParam { scenario_id = id }).ToArray(), out c, out s);
		return (c, s);
	}

	[Fact]
	public void NextSectionTakesTheFurthestOpenedStoryUnlessThePlayedOneIsAmongThem()
	{
		Login();
		// Opened quest 1203 gives 2-3, and opening 1103 with scenarios gives 2-1. An unknown quest
		// keeps 2-2. When the played 1-1 is among the opened quests, the result stays 1-1.
		Assert.Equal((2, 3), Next(2, 2, new[] { 1901, 1203 }));
		Assert.Equal((2, 1), Next(1, 2, new[] { 1103 }, 3, 2));
		Assert.Equal((2, 2), Next(2, 2, new[] { 9999 }));
		Assert.Equal((1, 1), Next(1, 1, new[] { 1102, 1101 }));
	}
}
