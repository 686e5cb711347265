/*
 * Plain data holder: a subsection title with effect and new flags, both false by default.
 */
using UnityEngine;

public class SubSectionOpenData
{
	public string subsection_title;
	public bool effect_flag = false;
	public bool new_flag = false;
}
