/*
 * Keeps the volumes, a system voice counter, a version number and a contact invite code in static
 * fields. LoadConfig reads them from PlayerPrefs with the same defaults that ResetConfig applies:
 * 1 for each volume, 0 for the counters and an empty string for the code. SaveConfig writes them
 * back under the same key names. ResetConfig changes only the values in memory until SaveConfig
 * runs.
 */
using UnityEngine;

/// <summary>
/// 設定: PlayerPrefs に保存し、次の起動でも残る
/// </summary>
public class Config
{
	public static float bgmVolume = 1f;
	public static float seVolume = 1f;
	public static float voiceVolume = 1f;
	public static int systemVoiceCounter;
	public static int version;
	public static string inviteCode_For_ContactUs;

	public static void LoadConfig()
	{
		bgmVolume = PlayerPrefs.GetFloat("bgmVolume", 1f);
		seVolume = PlayerPrefs.GetFloat("seVolume", 1f);
		voiceVolume = PlayerPrefs.GetFloat("voiceVolume", 1f);
		systemVoiceCounter = PlayerPrefs.GetInt("systemVoiceCounter", 0);
		version = PlayerPrefs.GetInt("version", 0);
		inviteCode_For_ContactUs = PlayerPrefs.GetString("inviteCode_For_ContactUs", string.Empty);
	}

	public static void SaveConfig()
	{
		PlayerPrefs.SetFloat("bgmVolume", bgmVolume);
		PlayerPrefs.SetFloat("seVolume", seVolume);
		PlayerPrefs.SetFloat("voiceVolume", voiceVolume);
		PlayerPrefs.SetInt("systemVoiceCounter", systemVoiceCounter);
		PlayerPrefs.SetInt("version", version);
		PlayerPrefs.SetString("inviteCode_For_ContactUs", inviteCode_For_ContactUs);
	}

	public static void ResetConfig()
	{
		bgmVolume = 1f;
		seVolume = 1f;
		voiceVolume = 1f;
		systemVoiceCounter = 0;
		version = 0;
		inviteCode_For_ContactUs = string.Empty;
	}
}
