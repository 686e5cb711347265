/*
 * Plain data holder: a quest id with effect and new flags.
 */
using UnityEngine;

public class StoryInfo
{
	public int quest_id;
	public bool effect_flag;
	public bool new_flag;
}
