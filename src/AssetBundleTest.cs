/*
 * Draws one button per bundle name added in Start; each press starts a coroutine that downloads
 * that bundle, checks it, unloads it and records the result. Every step of a load goes into
 * HistoryList as text, and OnGUI redraws that log each frame. Because a press starts its own
 * coroutine, several loads can run at once and their log lines can interleave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AssetBundleTest : MonoBehaviour {

	private List<string>AssetBundleList  = new List<string>();
	private List<string>HistoryList      = new List<string>();

	private string BaseURL = "http://assets.example/android/";
	private string BaseEXT = ".abard";


	#region LoadAssetBundle

	/// <summary>
	/// 指定AssetBundleのAssetを取得
	/// </summary>
	public IEnumerator LoadAsset(string _assetBundleName) {


		OutputLog ("【ロード開始】" + _assetBundleName);

		// For "Recipe" the path is BaseURL, then "Recipe", then BaseEXT.
		string loadPath = BaseURL + _assetBundleName + BaseEXT;

		using (WWW www = new WWW(loadPath)) {
			yield return www;
			// On a download error the coroutine logs it and stops before reading assetBundle.
			if (www.error != null) {
				OutputLog("WWWダウンロードにエラーがありました:" + www.error);
				yield break;
			}

			AssetBundle bundle = www.assetBundle;
			// A second load of the same bundle, or data that is no bundle, gives none.
			if (bundle == null || bundle.mainAsset == null) {

				OutputLog ("【失敗】" + loadPath);

			} else {
			
				OutputLog ("【成功】" + loadPath);

			}
			// Unload(false) releases the bundle but keeps assets already taken from it, so a later
			// press can load the same bundle again.
			if (bundle != null) {
				bundle.Unload (false);
			}
		}
	}

	#endregion


	private void OutputLog(string _text) {
		HistoryList.Add (_text);
	}



	void Start()
	{
		AssetBundleList.Add ("Recipe");
		AssetBundleList.Add ("CommonAssetsHolder");
	}


	void Update()
	{
	}


	void OnGUI()
	{
		for (int i = 0; i < AssetBundleList.Count; i++) {
			if (GUILayout.Button (AssetBundleList [i])) {
				StartCoroutine ("LoadAsset", AssetBundleList [i]);
			}
		}
		// Walks the log backwards so the newest entry is drawn first.
		for (int i = HistoryList.Count - 1; 0 <= i; i--) {
			GUILayout.Label (HistoryList [i]);
		}
	}


}
