/*
 * Checks the chapter carousel of DungeonMenu: which chapter opens centred, how a tap recentres it
 * and fills the section list, and how a locked chapter opens through the effect played after a
 * cleared result. The constructor resets the statics prevChapterNum and isCleared, because they
 * outlive the scene. In splits "Object/child", finds the first name and walks the rest from there.
 * Sounds counts SE/Select calls in the output, which proves a tap was accepted.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DungeonMenuTests : GameTest
{
	public DungeonMenuTests()
	{
		DungeonMenu.prevChapterNum = 0;
		DungeonMenu.isCleared = false;
	}

	static Transform In(string path) { int i = path.IndexOf('/'); return Find(path.Substring(0, i)).transform.Find(path.Substring(i + 1)); }
	static string Sprite(string path) { return In(path).GetComponent<UISprite>().spriteName; }
	static float Alpha(string path) { return In(path).GetComponent<TweenAlpha>().value; }
	static string Sections() { return string.Join(",", Find("SectionList").GetComponentsInChildren<UILabel>().Where(l => l.gameObject.activeSelf).Select(l => l.text)); }
	static bool Barrier() { return Find<DungeonMenu>("DungeonMenu").chapterTweenBarrier.activeSelf; }
	int Sounds() { return Regex.Matches(Out.ToString(), "Sound: SE/Select").Count; }

	[Fact]
	public void ChaptersOpenOnTheLatestAndATapSelectsAnotherChapterWithItsSections()
	{
		Login();
		bool saved = false;
		// Saving wraps the CreateStoryOpenData coroutine so the test can tell when it has
		// finished. Only then is the stored StoryOpenData read.
		ModelManager.SetCoroutine(Saving(() => saved = true));
		RunUntil(() => saved);
		var story = MenuDataModel.Instance.LoadData<List<StoryOpenData>>("StoryOpenData");
		Assert.Equal(new[] { 1, 2 }, story.Select(s => s.chapter));
		Assert.Equal(new[] { 1201, 1202, 1203 }, story[1].storyInfo.Select(s => s.quest_id));
		Assert.True(story[1].storyInfo.All(s => s.new_flag && s.effect_flag));

		// the main story button of the event list: OnOpenUI builds, the callback does not build again
		UIManager.NextScene("DungeonMenu", true, false, menu => menu.GetComponent<DungeonMenu>().CreateSection());
		Engine.Run(1);
		Assert.Equal(4, Find("Grid").transform.childCount);
		Assert.Equal(new[] { "quest_1", "quest_2", "quest_3" }, new[] { 1, 2, 3 }.Select(n => Sprite("Chapter" + n + "/ChapterObject/Number")));
		Assert.Equal(new[] { "frame05", "frame05", "frame06" }, new[] { 1, 2, 3 }.Select(n => Sprite("Chapter" + n + "/Background")));
		// Locked chapter 3 has the frame06 background and a fully transparent object. The centred
		// chapter, the latest open one, is scaled to 1.2.
		Assert.Equal(0, Alpha("Chapter3/ChapterObject"));
		Assert.Equal(1.2f, Find("Chapter2").transform.localScale.x, 3);
		Assert.Same(Find("Chapter2"), Find<UICenterOnChild>("Grid").centeredObject);
		Assert.Equal("2-1 砂の街,2-2 砂嵐の向こう,2-3 埋もれた神殿", Sections());

		Tap("Chapter1");
		// The barrier is up while the recentring tween runs, and it drops within a second.
		Assert.True(Barrier());
		Engine.Run(1);
		Assert.False(Barrier());
		Assert.Equal(1.2f, Find("Chapter1").transform.localScale.x, 3);
		Assert.Equal(1f, Find("Chapter2").transform.localScale.x, 3);
		Assert.Same(Find("Chapter1"), Find<UICenterOnChild>("Grid").centeredObject);
		Assert.Equal("1-1 旅立ちの森,1-2 迷いの小道,1-3 森の主", Sections());
		Assert.Equal(1, Sounds());

		// A repeat tap on the centred chapter still plays the sound but keeps the section rows.
		// The Unity truth test on row is false for a destroyed object, so a rebuild would fail it.
		var row = Find("Section1");
		Tap("Chapter1");
		Assert.Equal(2, Sounds());
		Assert.True(row && row.activeSelf);
	}

	static System.Collections.IEnumerator Saving(System.Action done)
	{
		// done runs only after the yielded coroutine has completed.
		yield return ModelManager.SetCoroutine(DungeonMenu.CreateStoryOpenData());
		done();
	}

	[Fact]
	public void ALockedChapterIgnoresTapsUntilTheResultsUnlockEffectOpensIt()
	{
		Open("DungeonMenu");
		Tap("Chapter3");
		// A tap on the locked chapter plays no sound and leaves chapter 2 selected with its
		// sections.
		Assert.Equal(0, Sounds());
		Assert.Equal(2, DungeonMenu.prevChapterNum);
		Assert.StartsWith("2-1", Sections());

		// the result screen cleared 2-3, the last quest of chapter 2, and flags chapter 3
		string server = CopyGameServer();
		string quests = File.ReadAllText(Path.Combine(server, "quests"));
		// The count argument of Regex.Replace turns only the first false clear_flag to true.
		File.WriteAllText(Path.Combine(server, "quests"), new Regex("\"clear_flag\": false").Replace(quests, "\"clear_flag\": true", 1));
		// prevChapterNum 3 together with isCleared true makes the menu play the unlock effect for
		// chapter 3 on opening, with the barrier up and taps ignored meanwhile.
		DungeonMenu.prevChapterNum = 3;
		DungeonMenu.isCleared = true;
		UIManager.NextScene("DungeonMenu");
		Engine.Run(0.5f);
		Assert.Equal("frame06", Sprite("Chapter3/Background"));
		Assert.Equal(0, Alpha("Chapter3/ChapterObject"));
		Assert.True(Barrier());
		Tap("Chapter3");
		Assert.Equal(0, Sounds());
		// After the effect, the background is frame05, the object has faded in and the new effect
		// shows. isCleared is reset, chapter 3 is selected, and taps count again.
		Engine.Run(2);
		Assert.Equal("frame05", Sprite("Chapter3/Background"));
		Assert.Equal(1, Alpha("Chapter3/ChapterObject"));
		Assert.True(In("Chapter3/NewEffect").gameObject.activeSelf);
		Assert.False(Barrier());
		Assert.False(DungeonMenu.isCleared);
		Assert.StartsWith("3-1", Sections());
		Tap("Chapter3");
		Assert.Equal(1, Sounds());
	}
}
