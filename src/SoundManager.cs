/*
 * Plays sound through one SoundManager object created on first use: BGM uses a looping AudioSource
 * made with it, each sound effect gets a new AudioSource that is removed after it ends, and voices
 * reuse one AudioSource per channel, added on first use. Clips come from Resources by folder plus
 * enum or name, and volumes are scaled by the matching Config volume. Voice data preparation is a
 * coroutine that loads the Voice bundle, records the data name and clears copyNowLoading, which
 * CopyNowLoading and LoadEnd report.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// BGM、効果音、ボイスを鳴らす
/// 音はどれも Resources のクリップを AudioSource で鳴らす
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager instance;

	private AudioSource bgmSource;
	private Dictionary<int, AudioSource> voiceSources = new Dictionary<int, AudioSource>();
	private bool copyNowLoading;
	private string voiceData = string.Empty;

	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				// The object is built on first access, and the BGM source is added here so PlayBGM
				// always finds one.
				instance = new GameObject("SoundManager").AddComponent<SoundManager>();
				instance.bgmSource = instance.gameObject.AddComponent<AudioSource>();
				instance.bgmSource.loop = true;
			}
			return instance;
		}
	}

	public bool FinishLoading { get; private set; }

	public void StartLoading()
	{
		// FinishLoading is set from the bundle loader's callback, so callers poll it after
		// StartLoading; it stays false until that callback runs.
		StartCoroutine(AssetBundleManager.LoadAssetsStart(new List<string> { "Sound" }, (name, bundle) => FinishLoading = true));
	}

	#region BGM・効果音

	public static void PlayBGM(BgmNo bgm, float delay, float fadeInTime, float volume, float pitch, float fadeOutTime, float loop, float startTime)
	{
		AudioSource source = Instance.bgmSource;
		source.clip = Resources.Load<AudioClip>("BGM/" + bgm);
		source.volume = volume * Config.bgmVolume;
		// Any non-zero loop value loops. Example: volume 0.5 with Config.bgmVolume 0.8 plays at
		// 0.4.
		source.loop = loop != 0;
		source.PlayDelayed(delay);
	}

	public static void StopBGM()
	{
		Instance.bgmSource.Stop();
	}

	public static void PlaySEWithSeNo(SeNo se, float delay = 0f, float volume = 1f, bool loop = false)
	{
		AudioSource source = Instance.gameObject.AddComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>("SE/" + se);
		source.volume = volume * Config.seVolume;
		source.loop = loop;
		source.PlayDelayed(delay);
		// Example: delay 0.5 and a 2-second clip remove the source 2.5 seconds after this call; a
		// looping source is kept.
		if (!loop)
		{
			// 鳴り終わるまで残す
			Destroy(source, delay + source.clip.length);
		}
	}

	#endregion

	#region ボイス

	/// <summary>
	/// キャラごとのボイス音量の補正(補正の無いキャラは等倍)
	/// </summary>
	public static float GetCharaVoiceVolume(int actorId)
	{
		// Every actorId gets 1 here, so no per-character scaling is applied.
		return 1f;
	}

	/// <summary>
	/// ボイスデータをバンドルから用意している最中か
	/// </summary>
	public static bool CopyNowLoading
	{
		get { return Instance.copyNowLoading; }
	}

	/// <summary>
	/// 用意できているボイスデータの名前
	/// </summary>
	public static string voiceDataSet
	{
		get { return Instance.voiceData; }
		set { Instance.voiceData = value; }
	}

	/// <summary>
	/// 番号のボイスデータを用意し始める
	/// </summary>
	public static void setStart(int no)
	{
		Instance.StartCoroutine(Instance.CopyVoiceData("Voice" + no));
	}

	/// <summary>
	/// 選んだキャラのボイスデータを用意し始める
	/// </summary>
	public static void setStartSelectChar(int characterId)
	{
		Instance.StartCoroutine(Instance.CopyVoiceData("CharaVoice" + characterId));
	}

	private IEnumerator CopyVoiceData(string dataName)
	{
		copyNowLoading = true;
		// Waiting on the nested load keeps copyNowLoading true for the whole load; voiceData is
		// set by the loader's callback.
		yield return StartCoroutine(AssetBundleManager.LoadAssetsStart(new List<string> { "Voice" }, (name, bundle) => voiceData = dataName));
		copyNowLoading = false;
	}

	public static bool LoadEnd()
	{
		return !CopyNowLoading;
	}

	public static bool GetVoiceIsPlay(int channel)
	{
		AudioSource source;
		return Instance.voiceSources.TryGetValue(channel, out source) && source.isPlaying;
	}

	public static void VoiceStopLocal(int channel)
	{
		AudioSource source;
		if (Instance.voiceSources.TryGetValue(channel, out source))
		{
			source.Stop();
		}
	}

	/// <summary>
	/// name_1 から name_3 のどれかを鳴らす。index が 0 以上ならその番号
	/// </summary>
	public static void PlayVoiceRand(string name, int characterId, int index, VOICEChannel.VoiceCategory category, float volume)
	{
		// The int overload of Random.Range excludes its upper bound, so this picks 1, 2 or 3.
		// Example: name Hello with index -1 may load Voice/Hello_2.
		int no = index >= 0 ? index : Random.Range(1, 4);
		AudioSource source;
		// Voices always go to channel 0, so a new voice replaces the clip playing there; the
		// channel lookups above find only sources stored in voiceSources.
		if (!Instance.voiceSources.TryGetValue(0, out source))
		{
			source = Instance.voiceSources[0] = Instance.gameObject.AddComponent<AudioSource>();
		}
		source.clip = Resources.Load<AudioClip>("Voice/" + name + "_" + no);
		source.volume = volume * Config.voiceVolume;
		source.Play();
	}

	#endregion
}
