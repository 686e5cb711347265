using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 起動時にアセットバンドルを読み込むマネージャの共通部分
/// 最初に Instance を使ったとき自分用の GameObject ごと作られる
/// 読むバンドル名はクラス名から "Manager" を除いたもの (EffectManager なら Effect)
/// </summary>
public class LoadingManager<T> : MonoBehaviour where T : LoadingManager<T>
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}

	public bool FinishLoading { get; private set; }

	public void StartLoading()
	{
		Load(typeof(T).Name.Replace("Manager", ""), () => FinishLoading = true);
	}

	/// <summary>
	/// バンドルを読み込み、読めたら onLoaded を呼ぶ
	/// </summary>
	protected void Load(string bundleName, Action onLoaded)
	{
		StartCoroutine(AssetBundleManager.LoadAssetsStart(new List<string> { bundleName }, (name, bundle) => onLoaded()));
	}
}
