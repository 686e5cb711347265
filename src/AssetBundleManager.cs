/*
 * Downloads each named .abard bundle from ASSET_URL in list order on whatever coroutine runs it,
 * and hands every loaded bundle to onLoaded. Bundles that fail to download are logged and skipped;
 * null bundles are skipped silently. A counter on a lazily created singleton GameObject tracks
 * running loads, and CheckManagerLoaded yields each frame until that counter is zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アセットバンドルを MainSystem.ASSET_URL から読み込む
/// 読み込めたバンドルごとに onLoaded を呼ぶ。無いバンドルは飛ばす
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
	private static AssetBundleManager instance;
	private int loadingCount;

	private static AssetBundleManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// 読み込み中のものがあるか
	/// </summary>
	public static bool NowLoading
	{
		get { return Instance.loadingCount > 0; }
	}

	public static IEnumerator LoadAssetsStart(List<string> names, Action<string, AssetBundle> onLoaded)
	{
		AssetBundleManager manager = Instance;
		// The count goes up before the first download, so NowLoading is true for the whole list,
		// not just one bundle.
		manager.loadingCount++;
		foreach (string name in names)
		{
			using (WWW www = new WWW(MainSystem.ASSET_URL + name + ".abard"))
			{
				yield return www;
				if (www.error != null)
				{
					Debug.LogWarning("アセットバンドルがありません " + name + " : " + www.error);
					continue;
				}
				AssetBundle bundle = www.assetBundle;
				if (bundle == null)
				{
					continue;
				}
				onLoaded(name, bundle);
				// Unload(false) frees the bundle but keeps the objects already taken from it, so
				// onLoaded must load everything it needs before it returns.
				bundle.Unload(false);
			}
		}
		manager.loadingCount--;
	}

	/// <summary>
	/// 読み込み中のものが無くなるまで待つ
	/// </summary>
	public static IEnumerator CheckManagerLoaded()
	{
		while (NowLoading)
		{
			yield return null;
		}
	}
}
