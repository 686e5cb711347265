using System.Collections.Generic;

/// <summary>
/// 章ごとのストーリー開放状態 (章の中のクエストごとの状態は StoryInfo)
/// </summary>
public class StoryOpenData
{
	public int chapter;
	public List<StoryInfo> storyInfo = new List<StoryInfo>();
}
